/*
 * Handles the quit confirmation buttons: both answers play the shared button sound, then Yes exits
 * the application and No frees unused assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class QuitUIController : MonoBehaviour {

    public AudioClip clickClip;

    SoundController soundController;

    private void OnEnable()
    {
       
    }
    // Use this for initialization
    void Start () {
        // Found once here; both button handlers assume a SoundController exists.
        soundController = FindObjectOfType<SoundController>();
    }

    public void YesPressed()
    {
        soundController.ButtonSoundPlay();

        Application.Quit();
    }

    public void NoPressed()
    {
        soundController.ButtonSoundPlay();

        Resources.UnloadUnusedAssets();
    }
}
