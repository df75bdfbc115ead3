using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller for the intro camera.
/// </summary>
public class MainIntroCam : MonoBehaviour
{
    private LoadGame loadObject;

    // Use this for initialization
    void Start()
    {
        loadObject = GameObject.Find("OverBlack").GetComponent<LoadGame>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Tells LoadGame it may activate the loaded scene on its next 0.2 s check.
    /// </summary>
    private void LoadTheGame()
    {
        loadObject.SwitchScene();
    }
}
