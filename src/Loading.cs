/*
 * Runs the loading screen. After the object is enabled, the progress bar fills by 0.01 each frame,
 * which takes about 100 frames from empty; then the bar panel hides and the continue button
 * appears. Continue waits 0.1 seconds, then loads the Animation scene on the first run, or
 * GamePlay once PlayerFirstTime exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Image ProgressBarSlider;
    public GameObject ProgressBarPanel;
    bool isProgBarStart;
    public GameObject continueBtn;
    SoundController soundController;

    public Text levelNo;

    void OnEnable()
    {
        isProgBarStart = true;
    }

    void Start () {

        soundController = FindObjectOfType<SoundController>();

        LevelNoHeadingUpdateUI();
      
    }

    void Update()
    {
        // The flag stops further filling once the bar reaches 1, and OnEnable raises it again.
        if (ProgressBarSlider.fillAmount <= 1  && isProgBarStart)
        {
            ProgressBarSlider.fillAmount = ProgressBarSlider.fillAmount + 0.01f; 
            if(ProgressBarSlider.fillAmount >= 1)
            {
                isProgBarStart = false;
                continueBtn.SetActive(true);
                ProgressBarPanel.SetActive(false);
            }
        }
    }

    void LevelNoHeadingUpdateUI()
    {
        levelNo.text= "level # " + UIController.SelectedLevel;
    }

    public void ContinueBtnClicked()
    {
        StartCoroutine(WaitForDelay(1));

        if (soundController != null)
            soundController.ButtonSoundPlay();

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.EveryLoadingScreen();

            IntegrationManager.Instance.HideBanner();
        }
    }
    IEnumerator WaitForDelay(int val)
	{
		yield return new WaitForSeconds(0.1f);
		switch (val)
		{
		case 1:
            // Only the key's presence matters; writing it here sends later runs straight to
            // GamePlay.
            if (!PlayerPrefs.HasKey("PlayerFirstTime"))
            {
                PlayerPrefs.SetInt("PlayerFirstTime", 0);
                SceneManager.LoadScene("Animation");
                
            }
            else {
                SceneManager.LoadScene("GamePlay");
            }
			break;
		}

      
	}
}
