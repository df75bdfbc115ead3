/*
 * Labels the pause-menu buttons from localized text. Start finds the GameController and each
 * button's Text child by path. It then fills each label from gc.GetText with a menu key. A button
 * renamed in the hierarchy makes its Find call fail.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteProgression : MonoBehaviour
{
    private GameController gc;
    private Text deleteProg;
    private Text replay;
    private Text quit;
    private Text continu;
    private Text watchTuto;
    private Text music;
    private Text sounds;
    private Text leaderboards;
    private Text restore;
    private Text gainSun;

    // Use this for initialization
    protected void Start()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        deleteProg = transform.Find("DeleteProg").Find("Text").GetComponent<Text>();
        // This button's label child is named ReplayText rather than Text.
        replay = transform.Find("Replay").Find("ReplayText").GetComponent<Text>();
        quit = transform.Find("Quit").Find("Text").GetComponent<Text>();
        continu = transform.Find("Continu").Find("Text").GetComponent<Text>();
        watchTuto = transform.Find("Tuto").Find("Text").GetComponent<Text>();
        music = transform.Find("Music").Find("Text").GetComponent<Text>();
        sounds = transform.Find("Sounds").Find("Text").GetComponent<Text>();
        leaderboards = transform.Find("LeaderBoards").Find("Text").GetComponent<Text>();
        restore = transform.Find("Restore").Find("Text").GetComponent<Text>();
        gainSun = transform.Find("GainSun").Find("Text").GetComponent<Text>();

        deleteProg.text = gc.GetText("menu_restart");
        quit.text = gc.GetText("menu_quit");
        // The Replay button shows the text for the menu_previous key.
        replay.text = gc.GetText("menu_previous");
        continu.text = gc.GetText("menu_continue");
        music.text = gc.GetText("menu_music");
        sounds.text = gc.GetText("menu_sounds");
        watchTuto.text = gc.GetText("menu_watch_tuto");
        leaderboards.text = gc.GetText("menu_leaderboards");
        restore.text = gc.GetText("menu_restore");
        gainSun.text = gc.GetText("menu_video_gain_sun");
    }

    private void delete()
    {
        // Removes every key and value stored in PlayerPrefs for this application.
        PlayerPrefs.DeleteAll();
    }

}
