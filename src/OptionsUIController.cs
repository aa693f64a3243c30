/*
 * Backs the settings screen by drawing the music, sound and vehicle-control toggles from stored
 * preferences and writing them back through Constants when clicked. Clicks write 1 to switch music
 * or sound off and 0 to switch it on. A missing key is seeded with 0 and drawn as on. Vehicle
 * control is stored as either "tilt" or "buttons".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsUIController : MonoBehaviour {

    public Sprite btnOn_Img;
    public Sprite btnOff_Img;
    public Image music_Img;
    public Image sound_Img;
    SoundController soundController;

    public Sprite checkboxOn;
    public Sprite checkboxOff;

    public Image tilt_Img;
    public Image button_Img;

	void Start () {

		if (IntegrationManager.Instance != null)
			IntegrationManager.Instance.UpdateAnalytics("SettingsScreen");
		setBtns();
		// The click handlers use this reference without a null check, so the scene is expected to
		// contain a SoundController.
		soundController = FindObjectOfType<SoundController>();
		VehicleControlsUpdateUI();
        
	}
	void setBtns()
    {
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
            music_Img.sprite = btnOn_Img;
        }
        else
        {
            if (Constants.isMusicOn() == false)
            {
                music_Img.sprite = btnOff_Img;
            }
            else
            {
                music_Img.sprite = btnOn_Img;
            }
        }

        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
            sound_Img.sprite = btnOn_Img;
        }
        else
        {
            if (Constants.isSoundOn() == false)
            {
                sound_Img.sprite = btnOff_Img;
            }
            else
            {
                sound_Img.sprite = btnOn_Img;
            }
        }
    }


    /// <summary>
    /// Flips the stored music setting and starts or stops the menu music to match, then plays the
    /// click sound.
    /// </summary>
    public void MusicClicked()
    {
        if (Constants.isMusicOn())
		{
            music_Img.sprite = btnOff_Img;
            Constants.setMusic(1);
			soundController.StopMusicCheck ();
        }
        else
        {
            music_Img.sprite = btnOn_Img;
            Constants.setMusic(0);
			soundController.MenuMusicPlay();
        }
        soundController.ButtonSoundPlay();
    }
    public void SoundClicked()
    {
        if (Constants.isSoundOn())
        {
            sound_Img.sprite = btnOff_Img;
            Constants.setSound(1);
        }
        else
        {
            sound_Img.sprite = btnOn_Img;
            Constants.setSound(0);
        }
        soundController.ButtonSoundPlay();
    }
    public void BackPressed()
    {
        soundController.ButtonSoundPlay();
		// Frees assets that are no longer referenced when leaving the screen.
		Resources.UnloadUnusedAssets ();
    }

	void VehicleControlsUpdateUI()
	{
		// Any stored value other than "tilt" is drawn as the buttons option.
		if (Constants.GetVehicleControl () == "tilt") {
			tilt_Img.sprite = checkboxOn;
			button_Img.sprite = checkboxOff;
		} else {
			tilt_Img.sprite = checkboxOff;
			button_Img.sprite = checkboxOn;
		}
	}

	/// <summary>
	/// Any val other than "tilt" selects and stores "buttons".
	/// </summary>
	public void CheckBoxClicked(string val)
	{
		if (val == "tilt") {
			tilt_Img.sprite = checkboxOn;
			button_Img.sprite = checkboxOff;
			Constants.SetVehicleControl ("tilt");
		} else {
			tilt_Img.sprite = checkboxOff;
			button_Img.sprite = checkboxOn;
			Constants.SetVehicleControl ("buttons");
		}
		soundController.ButtonSoundPlay();
	}
}
