/*
 * Runs a 15-level selection screen for the current mission mode, saving progress in PlayerPrefs
 * under keys that end in UIController.SelectedMissionMode. CheckToUpdateLevelsUnlock redraws the
 * buttons and star icons from the saved unlock count and star counts, and resets
 * UIController.SelectedLevel to the newest unlocked level. LevelsClick then moves the selection
 * and shows that level's objectives. The static setters raise the unlock count and the best star
 * count for the selected level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//this is used for level selection
public class LevelSelection : MonoBehaviour {

	[System.Serializable]
	public class Stars
	{
		public string name;
		public GameObject[] totalStar;
	}
	/// <summary>
	/// One entry per level, each holding three star icons, indexed by level number minus one.
	/// </summary>
	public Stars[] levelwiseStars;
	/// <summary>
	/// Level buttons, where level n sits at index n-1; the code uses indices 0 to 14.
	/// </summary>
	public GameObject[] levelList;
	/// <summary>
	/// Sprites chosen by index: 0 for the newest unlocked level, 1 for other unlocked levels, 2 for
	/// locked ones.
	/// </summary>
	public Sprite[] LevelImgList;
	int LocalCounter;

	/// <summary>
	/// Objective count per level, indexed by level number minus one. Each mode lists 15 levels.
	/// </summary>
	private int[] EasyModeNoOfTask={ 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 };
	private int[] MediumModeNoOfTask = { 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4};
	private int[] HardModeNoOfTask = { 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 };
	public GameObject[] totalObjectivesList;

	public GameObject LevelUIPanel;

	UIController uiController;
	SoundController soundController;

	public GameObject playBtn;

	public GameObject loadingPanel;

	void OnEnable()
	{
		if (IntegrationManager.Instance != null)
			IntegrationManager.Instance.UpdateAnalytics("LevelSelection");
    }

	void Start () {

		Initialize();
		CheckToUpdateLevelsUnlock();

		uiController = FindObjectOfType<UIController>();
		soundController = FindObjectOfType<SoundController>();

    }
	/// <summary>
	/// Seeds the unlock count to 1 for a mode with no record, so level 1 is open the first time
	/// that mode is shown; GetInt would otherwise return 0 for the missing key.
	/// </summary>
	private void Initialize()
	{
        string SelectedModeRecord = "MissionMode_" + UIController.SelectedMissionMode;
        if (!PlayerPrefs.HasKey(SelectedModeRecord))
		    PlayerPrefs.SetInt(SelectedModeRecord, 1);      
	}


	public static int GetTotalUnlockLevels()
	{
        return PlayerPrefs.GetInt("MissionMode_" + UIController.SelectedMissionMode);
	}
	/// <summary>
	/// Unlocks the next level only when the selected level is the highest unlocked one and is below
	/// 15. Example: unlocked 3 and selected 3 gives 4; selected 2 leaves 3; selected 15 leaves 15.
	/// </summary>
	public static void SetTotalUnlockLevels()
	{
        if (UIController.SelectedLevel < 15 && UIController.SelectedLevel == GetTotalUnlockLevels())
        {
            int totalUnlockedLevels = GetTotalUnlockLevels();
            totalUnlockedLevels=totalUnlockedLevels+1;

            PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, totalUnlockedLevels);

        }
       
		
	}
	public static int GetTotalStarsInEachLevel(int levelno)
	{
        return PlayerPrefs.GetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + levelno, 0);
	}
	public static void SetTotalStarsInEachLevel(int newVal)
	{
        // Stores only when this run's LevelStar beats the saved count. It then stores newVal,
        // capped at 3. Example: saved 1, newVal 2, stored as 2.
        if (UIController.LevelStar > GetTotalStarsInEachLevel(UIController.SelectedLevel))
        {
            int totalStarsInLvl = newVal;

            if (totalStarsInLvl > 3)
                totalStarsInLvl = 3;

            PlayerPrefs.SetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + UIController.SelectedLevel, totalStarsInLvl);

        }
		
	}
	
	void DisableAllStars()
	{
		// Clears star icons for all 15 levels. levelwiseStars needs 15 entries with 3 icons each.
		for (int i=0;i<15;i++)
		{
			for (int j=0;j<3;j++)
			{
				levelwiseStars[i].totalStar[j].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Calls Initialize first because the mode may have just changed, and the new mode's unlock
	/// record must exist before it is read.
	/// </summary>
	public void CheckToUpdateLevelsUnlock()
	{
		Initialize();
        	int total=0;
			int starInLvl=0;
			for (int i = 0; i < 15; i++)
			{
				levelList[i].GetComponent<Button>().interactable = false;
				levelList[i].GetComponent<Image>().sprite = LevelImgList[2];
				levelList[i].GetComponent<Image>().color = Color.white;
			}
			total=GetTotalUnlockLevels();
			DisableAllStars();
			LocalCounter=0;
			for (int i = 0; i < total; i++)
			{
				levelList[i].GetComponent<Image>().sprite = LevelImgList[1];
				levelList[i].GetComponent<Button>().interactable = true;
				levelList[i].GetComponent<Image>().SetNativeSize();
            
				// Star keys use 1-based level numbers while the arrays are 0-based, hence i+1. The
				// setter caps stored stars at 3, which matches the three icons per level.
				starInLvl=i+1;
				starInLvl=GetTotalStarsInEachLevel(starInLvl);
				for(int j=0;j<starInLvl;j++)
				{
					levelwiseStars[i].totalStar[j].SetActive(true);
				}
			}

			// Marks the highest unlocked level as current, overriding the look set in the loop,
			// and makes it the selected level. Example: total 4 highlights index 3 and sets
			// SelectedLevel to 4.
			levelList[(total-1)].GetComponent<Image>().sprite = LevelImgList[0];
			levelList[(total-1)].GetComponent<Image>().color = Color.green;
			levelList[(total-1)].GetComponent<Button>().interactable = true;
			levelList[(total-1)].GetComponent<Image>().SetNativeSize();
			UIController.SelectedLevel=total;
		}
	
	/// <summary>
	/// val is a 1-based level number. The green highlight moves from the previously selected level
	/// to val, and then the play button appears.
	/// </summary>
	public void LevelsClick(int val)
	{
		
		LevelObjectiveDescription(val);
		levelList[(UIController.SelectedLevel-1)].GetComponent<Image>().color = Color.white;
		UIController.SelectedLevel = val;
		levelList[(UIController.SelectedLevel-1)].GetComponent<Image>().color = Color.green;
		playBtn.SetActive(true);
		if (soundController != null)
			soundController.ButtonSoundPlay();
	}

	public void PlayBtnClicked()
	{
		if (soundController != null)
			soundController.ButtonSoundPlay();

		// With UnlimitedEnergy set, play needs stored energy above 10 and nothing is spent.
		// Otherwise it needs energy above 0 and costs 1. Example: energy 1 without the flag passes
		// and drops to 0.
		int minEnergyToCheck = 0;

		if (PlayerPrefs.GetInt("UnlimitedEnergy") == 1)
		{
			minEnergyToCheck = 10;
		}

		if (PlayerPrefs.GetFloat("Energy") > minEnergyToCheck)
		{
			if (PlayerPrefs.GetInt("UnlimitedEnergy") != 1)
			{
				PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") - 1);
			}

			loadingPanel.SetActive(true);
		}
	}

	public void BackBtnClicked()
	{
		StartCoroutine(WaitForDelay(0));
		LevelUIPanel.transform.localPosition=new Vector2(440,LevelUIPanel.transform.localPosition.y);
		playBtn.SetActive(false);
		if (soundController != null)
			soundController.ButtonSoundPlay();
		if (IntegrationManager.Instance != null)
			IntegrationManager.Instance.ShowBanner();
	}

	IEnumerator WaitForDelay(int val)
	{
		yield return new WaitForSeconds(0.1f);
		switch (val)
		{
		   case 0:
            for (int i = 0; i < totalObjectivesList.Length; i++) 
            {
                totalObjectivesList[i].SetActive(false);               
            }
            break;
		}
	}
	/// <summary>
	/// Looks up the objective count for level val in the current mode's table. A mode other than 1,
	/// 2 or 3 leaves the count at 0, which hides every objective. The count must not exceed
	/// totalObjectivesList.Length.
	/// </summary>
	void LevelObjectiveDescription(int val)
	{
		int tempCounter;

		tempCounter = 0;
		if (UIController.SelectedMissionMode == 1)
		{
			tempCounter=EasyModeNoOfTask[(val-1)];
		}
		else if (UIController.SelectedMissionMode == 2)
		{
			tempCounter=MediumModeNoOfTask[(val-1)];
		}
		else if (UIController.SelectedMissionMode == 3)
		{
			tempCounter=HardModeNoOfTask[(val-1)];
		}
		for (int i = 0; i < totalObjectivesList.Length; i++) {
			totalObjectivesList [i].SetActive (false);
		}

		for (int i = 0; i < tempCounter; i++) {
			totalObjectivesList [i].SetActive (true);
		}
	}


}
