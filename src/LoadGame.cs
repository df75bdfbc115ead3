/*
 * Runs the intro screen and loads the "LightGiftMain" scene in the background with activation held
 * back. Awake keeps this object across loads, loads Stats and shows one of two logo objects,
 * chosen by a flag on the Persistent component of "GlobalGO". The camera plays FadeToWhite once
 * the load reaches 0.9, LoadTheGame has been called and BlockPool reports doneLoading. Activation
 * then waits for SwitchScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadGame : MonoBehaviour
{
    private bool startFadeAnim = false;
    private bool fadeAnimDone = false;
    private Animator anim, animBack, animClient, animCamToWhite;
    private AudioSource introSong;
    private BlockPool blockPool;
    private bool readyToSwitch;

    /// <summary>
    /// The load coroutine first yields a frame, so anim stays disabled until the frame after this
    /// method.
    /// </summary>
    void PostStart()
    {
        anim = GetComponent<Animator>();
        GameObject clientDORSALIO = GameObject.Find("client_dorsalio");
        GameObject unityChanLogo = GameObject.Find("AltaNo");
        animBack = GameObject.Find("Main Camera").GetComponent<Animator>();
        introSong = GetComponent<AudioSource>();
        Persistent persistent = GameObject.Find("GlobalGO").GetComponent<Persistent>();

        anim.enabled = false;
        clientDORSALIO.SetActive(false);
        unityChanLogo.SetActive(false);
        animBack.enabled = false;
        introSong.enabled = false;

        StartCoroutine(AsynchronousLoad("LightGiftMain"));

        introSong.enabled = true;
        if (persistent.IsForDORSALIO)
        {
            clientDORSALIO.SetActive(true);
        }
        else
        {
            unityChanLogo.SetActive(true);
        }
        animBack.enabled = true;
    }

    void Awake()
    {
        // Without this, activating the new scene would destroy the object and stop its coroutine
        // before the switch flags are read.
        DontDestroyOnLoad(gameObject);
        blockPool = GameObject.Find("BlockPool").GetComponent<BlockPool>();
        animCamToWhite = GameObject.Find("Main Camera").GetComponent<Animator>();
        Stats.Load();
        PostStart();
    }

    IEnumerator AsynchronousLoad(string scene)
    {
        // fix for when get shine button immediatly
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;
        anim.enabled = true;

        while (!ao.isDone)
        {
            // With allowSceneActivation false, Unity holds progress at 0.9. The first frame there
            // only sets startFadeAnim, so the fade starts one frame later at the earliest.
            if (ao.progress == 0.9f)
            {
                if (!startFadeAnim)
                    startFadeAnim = true;
                else if (fadeAnimDone && blockPool.doneLoading)
                {
                    animCamToWhite.Play("FadeToWhite", -1, 0);
                    while (true)
                    {
                        yield return new WaitForSeconds(0.2f);
                        // Polls every 0.2 s until SwitchScene sets readyToSwitch.
                        if (readyToSwitch)
                            ao.allowSceneActivation = true;
                    }
                }
            }
            yield return null;
        }
    }

    public void LoadTheGame()
    {
        fadeAnimDone = true;
    }

    /// <summary>
    /// MainIntroCam.LoadTheGame calls this on the LoadGame found on "OverBlack".
    /// </summary>
    public void SwitchScene()
    {
        readyToSwitch = true;
    }
}
