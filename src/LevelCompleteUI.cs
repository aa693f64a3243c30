/*
 * Runs when the level-complete panel is enabled and started. It reports the screen to analytics,
 * grants one energy point up to a cap of 10, records stars and unlocked levels, then works out the
 * bonus breakdown, shows it and adds it to the total score. Game time freezes two seconds after
 * the panel is enabled, so NextPressed must set it back to 1 before it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI
{

  //To display in UI
  public Text levelBonus_lbl;
  public Text starCollectBonus_lbl;
  public Text ringBonus_lbl;
  public Text totalBonus_lbl;
  int levelBonus;
  int starBonus;
  int ringBonus;
  int totalBonus;

  public GameObject doubleBonusBtn;

  public AudioClip scoreCounter_Clip;

  void OnEnable()
  {
    // For Analytics
	if (IntegrationManager.Instance != null)
    {
      IntegrationManager.Instance.UpdateAnalytics("LevelCompleteScreen");

	  IntegrationManager.Instance.GameCompletePanel();
    }
    
    if (PlayerPrefs.GetFloat("Energy") < 10)
      PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") + 1f);
      // This runs whatever the energy check decides. Invoke counts scaled time, so the freeze
      // comes after two seconds of game time.
      Invoke("StopTimeScale", 2f);
  }
  void StopTimeScale()
  {
    Time.timeScale = 0f;
  }

  void Start( )
  {
    if (!UIManager.isPlayerDieOnce)
      UIController.LevelStar++;
    LevelSelection.SetTotalUnlockLevels();
    // The count is stored only when it beats the saved best for this level.
    if(LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
      LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
       UpdateUI();
  }

  #region functions are here ...
  void UpdateUI()
  {
    levelBonus = 100;

    if (UIManager.isStarCollect)
    {
      starBonus = 50;
    }
    else
    {
      starBonus = 0;
    }

    ringBonus = UIManager.RingCrossingCounter * 5;

    // For example, crossing 4 rings with the star collected gives 100 + 50 + 20 = 170.
    totalBonus = levelBonus + starBonus + ringBonus;

    levelBonus_lbl.text = string.Empty + levelBonus;
    starCollectBonus_lbl.text = string.Empty + starBonus;
    ringBonus_lbl.text = string.Empty + ringBonus;
    totalBonus_lbl.text = string.Empty + totalBonus;

    Constants.SetTotalScore(totalBonus);
  }

  #endregion

  #region public Buttons callback methods 
  public void NextPressed()
  {
    Time.timeScale = 1f;
    Home();
  }

     #endregion  


}
