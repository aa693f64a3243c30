/*
 * Runs the main menu and holds the static selection state (mission mode, level, star result) that
 * LevelSelection and the loading screen read; being static, it survives scene loads. Start seeds
 * first-run values, refreshes the cash and score labels and starts menu music. The button handlers
 * forward to LevelSelection, SoundController and IntegrationManager, and also manage the free-cash
 * popup, the more-games canvas and the mission-mode tweens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class UIController : MonoBehaviour {

	public static int SelectedMissionMode=1;
	public static int SelectedLevel=1;
	public static int LevelStar=1;
	public Text totalCash;
    public Text totalScore;
	public TweenPosition[] missionModeAnim;
	public LevelSelection levelSelection;
	SoundController soundController;
	public GameObject freeCash;//FreeCashPopUp
	public GameObject moreGames;//More Game Canvas
    GameObject PopUpObj;
    
    /// <summary>
    /// On the first enable soundController is still null because Start has not run yet, so music
    /// starts from Start instead.
    /// </summary>
    void OnEnable()
	{
        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.UpdateAnalytics("MainMenu");

        print("total cash :" + Constants.GetTotalCash());

        if (soundController != null)
            soundController.MenuMusicPlay();
    }
	
	// Use this for initialization
	void Start () {
        // Resets per-session counters each time the menu starts; Energy is seeded to 10 only when
        // it has never been stored.
        PlayerPrefs.SetInt("VideoPlayCounter", 0);
        if (!PlayerPrefs.HasKey("Energy"))
            PlayerPrefs.SetFloat("Energy", 10);
        UpdateTotalCashUI();

        if (!levelSelection)
            levelSelection = FindObjectOfType<LevelSelection>();

        soundController = FindObjectOfType<SoundController>();

        if (soundController != null)
            soundController.MenuMusicPlay();

        TotalScoreUIUpdate();

        PlayerPrefs.SetInt("isPlayerDieOnce", 0);

        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.ShowBanner();
    }

    void HideBanner_LateShow()
    {
        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.ShowBanner();
    }


    void OnApplicationQuit()
    {
        // Saves the quit time as DateTime.ToBinary text, which can be parsed back with long.Parse
        // and DateTime.FromBinary.
        PlayerPrefs.SetString("NowDate", DateTime.Now.ToBinary().ToString());
    }
	//for currency pack
	public void CurrencyPack(string val)
	{
		IntegrationManager.Instance.Purchase_Consumable (val);
	}

    public void TotalScoreUIUpdate()
    {
        totalScore.text = Constants.GetTotalScore().ToString();
    }

	//for mission mode
	public void PressedMissionMode(int val)
	{
		// The mode must be set before the refresh, because CheckToUpdateLevelsUnlock reads
		// SelectedMissionMode.
		SelectedMissionMode = val;
		levelSelection.CheckToUpdateLevelsUnlock();
		if (soundController != null)
			soundController.ButtonSoundPlay();

        HideBanner_LateShow();

    }

	public void ExitBtnClicked()
	{
        soundController.ButtonSoundPlay();
		if (IntegrationManager.Instance != null)
			IntegrationManager.Instance.ExitGamePanel();
	}
	public void SettingBtnClicked()
	{
        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.SettingsGamePanel();
     	soundController.ButtonSoundPlay();
	}
	public void DailyBonusBtnClicked()
	{
		soundController.ButtonSoundPlay();
	}
	public void MoreGameBtnClicked()
	{
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");
	}
    public void ExitMoreGameBtnClicked()
    {
        // Hides the canvas through its CanvasGroup, making it transparent and ignoring input,
        // rather than deactivating the object.
        CanvasGroup canvasGrp = moreGames.GetComponent<CanvasGroup>();
        if (canvasGrp)
        {
            canvasGrp.alpha = 0;
            canvasGrp.blocksRaycasts = false;
            canvasGrp.interactable = false;
        }

        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.MoreGameExitPanel();
    }
    public void FreeCashBtnClicked()
	{
		
		soundController.ButtonSoundPlay();
        // PopUpObj limits the screen to one free-cash popup at a time.
        if (PopUpObj == null)
        {
            PopUpShow(freeCash);
        }
		
	}
	public void StoreBtnClicked()
	{
		
		
	}
	void PopUpShow(GameObject freeCash)
	{
        PopUpObj=Instantiate(freeCash);
        // Passing false keeps the prefab's local layout under this object instead of its world
        // position.
        PopUpObj.gameObject.transform.SetParent(this.gameObject.transform, false);
    }
	
	//this is used to play the anim in mission mode screen
	public void PlayTweenAnim(int animMode)
	{
		// animMode 1 plays every tween in reverse, and any other value plays them forward.
		for (int i = 0; i < missionModeAnim.Length; i++) {
			if (animMode == 1) {
				missionModeAnim [i].PlayReverse ();
			} else {
				missionModeAnim [i].PlayForward ();
			}
		}
	}
	
	public void UpdateTotalCashUI()
	{
		totalCash.text = Constants.GetTotalCash ().ToString();
	}
	public void Rateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}

    public void closemoregames()
    {
        //chartboost
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        moreGames.SetActive(false);
    }
}
