/*
 * Starts menu music on the splash screen, keeps the device awake, and loads the main menu on the
 * first click only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashUI : MonoBehaviour
{
    SoundController soundController;

    public GameObject[] hideObj;
    public Text Loading_txt;
    bool isSceneClicked;

    // Use this for initialization
    void Start()
    {

        // Music is skipped when no SoundController is present.
        if (FindObjectOfType<SoundController>() != null)
        {
            soundController = FindObjectOfType<SoundController>();
            soundController.MenuMusicPlay();
        }
        isSceneClicked = false;
        // Screen dimming stays off from here on.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void SceneChange()
    {
        // Later clicks are ignored, so the scene load is requested once.
        if (!isSceneClicked)
        {
            SceneManager.LoadScene("MainMenu");
            Loading_txt.text = "Loading...";
            isSceneClicked = true;
        }
    }
}
