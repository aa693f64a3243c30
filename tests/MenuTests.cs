/*
 * Drives the Splash and MainMenu scenes by clicks and waits, and checks the saved preferences,
 * energy costs, level grid, loading flow, settings, dialogs, store, tweens and the single
 * SoundController. Menu() taps through the splash screen first, and ChooseLevel1 opens Easy
 * missions and picks level 1, after a 1 s wait for the mission panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static readonly string[] ChooseLevel1 = { "click Missions", "wait 1", "click Easy", "click Level1" };

    static void Menu()
    {
        Game.Start("Splash");
        Do("click Tap", "wait 0.1");
    }

    [Fact]
    public void SplashTapLoadsTheMenuWithMusic()
    {
        // Loading_txt is captured before the tap, because the tap moves on to MainMenu.
        Game.Start("Splash");
        var loading = Get<Text>("Loading_txt");
        Do("click Tap");
        Assert.Equal("Loading...", loading.text);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("menu_music", Get<AudioSource>("SoundController").clip.name);
        Assert.True(Get<AudioSource>("SoundController").isPlaying);
    }

    [Fact]
    public void MenuShowsTotalsAndGivesANewPlayerEnergy()
    {
        Game.Start("Splash");
        PlayerPrefs.SetInt("TotalCash", 250);
        PlayerPrefs.SetInt("TotalScore", 1200);
        Do("click Tap", "wait 0.1");
        Assert.Equal("250", Get<Text>("TotalCash").text);
        Assert.Equal("1200", Get<Text>("TotalScore").text);
        Assert.Equal(10f, PlayerPrefs.GetFloat("Energy"));
    }

    /// <summary>
    /// MissionMode_2 = 3 unlocks Medium levels 1–3: level 3 is current, tinted green and selected,
    /// and level 4 is locked. MissionModeStars_2_1 = 2 shows two stars on level 1 but not the
    /// third.
    /// </summary>
    [Fact]
    public void MissionModeRebuildsTheGrid()
    {
        Menu();
        PlayerPrefs.SetInt("MissionMode_2", 3);
        PlayerPrefs.SetInt("MissionModeStars_2_1", 2);
        Do("click Missions", "wait 1", "click Medium");
        Assert.True(Get<Button>("Level3").interactable);
        Assert.False(Get<Button>("Level4").interactable);
        Assert.Equal("level_locked", Get<Image>("Level4").sprite.name);
        Assert.Equal("level_current", Get<Image>("Level3").sprite.name);
        Assert.Equal(Color.green, Get<Image>("Level3").color);
        Assert.Equal(3, UIController.SelectedLevel);
        Assert.True(Active("Level1Star2"));
        Assert.False(Active("Level1Star3"));
    }

    /// <summary>
    /// Choosing level 1 moves the green tint from the current level 2 back to level 1 and shows
    /// Play and four objectives.
    /// </summary>
    [Fact]
    public void LevelChoiceShowsObjectivesAndMovesTheTint()
    {
        Menu();
        PlayerPrefs.SetInt("MissionMode_1", 2);
        Do(ChooseLevel1);
        Assert.Equal(1, UIController.SelectedLevel);
        Assert.Equal(Color.white, Get<Image>("Level2").color);
        Assert.Equal(Color.green, Get<Image>("Level1").color);
        Assert.True(Active("Play"));
        Assert.True(Enumerable.Range(1, 4).All(k => Active("Objective" + k)));
    }

    /// <summary>
    /// Progress 15 in Hard unlocks level 11, which still shows the fourth objective.
    /// </summary>
    [Fact]
    public void HighLevelsShowObjectivesInEveryMode()
    {
        Menu();
        PlayerPrefs.SetInt("MissionMode_3", 15);
        Do("click Missions", "wait 1", "click Hard", "click Level11");
        Assert.Equal(11, UIController.SelectedLevel);
        Assert.True(Active("Objective4"));
    }

    /// <summary>
    /// With fresh progress level 5 is locked, so the click keeps level 1 selected and Play stays
    /// hidden.
    /// </summary>
    [Fact]
    public void ALockedLevelCannotBeClicked()
    {
        Menu();
        Do("click Missions", "wait 1", "click Easy", "click Level5");
        Assert.Equal(1, UIController.SelectedLevel);
        Assert.False(Active("Play"));
    }

    /// <summary>
    /// Energy starts at 10, so one play leaves 9.
    /// </summary>
    [Fact]
    public void PlayWithEnergyOpensLoadingAndCostsOne()
    {
        Menu();
        Do(ChooseLevel1);
        Do("click Play");
        Assert.True(Active("LoadingPanel"));
        Assert.Equal(9f, PlayerPrefs.GetFloat("Energy"));
    }

    /// <summary>
    /// At 0 energy Play opens nothing and costs nothing.
    /// </summary>
    [Fact]
    public void PlayWithoutEnergyDoesNothing()
    {
        Menu();
        PlayerPrefs.SetFloat("Energy", 0);
        Do(ChooseLevel1);
        Do("click Play");
        Assert.False(Active("LoadingPanel"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Energy"));
    }

    /// <summary>
    /// With UnlimitedEnergy set to 1, an energy of 11 stays 11 after playing.
    /// </summary>
    [Fact]
    public void UnlimitedEnergyCostsNothing()
    {
        Menu();
        PlayerPrefs.SetInt("UnlimitedEnergy", 1);
        PlayerPrefs.SetFloat("Energy", 11);
        Do(ChooseLevel1);
        Do("click Play");
        Assert.True(Active("LoadingPanel"));
        Assert.Equal(11f, PlayerPrefs.GetFloat("Energy"));
    }

    /// <summary>
    /// At 1 s the bar is partly filled and Continue is hidden. By 2.2 s the level number shows.
    /// With PlayerFirstTime unset, Continue goes to the Animation scene.
    /// </summary>
    [Fact]
    public void LoadingFillsThenContinueLoadsTheIntroFirst()
    {
        Menu();
        Do(ChooseLevel1);
        Do("click Play", "wait 1");
        Assert.InRange(Get<Image>("ProgressBar").fillAmount, 0.3f, 0.99f);
        Assert.False(Active("Continue"));
        Do("wait 1.2");
        Assert.Equal("level # 1", Get<Text>("LevelNo").text);
        Do("click Continue", "wait 0.2");
        Assert.Equal("Animation", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// A PlayerFirstTime of 0 makes Continue load GamePlay directly.
    /// </summary>
    [Fact]
    public void ASecondContinueLoadsGamePlay()
    {
        Menu();
        PlayerPrefs.SetInt("PlayerFirstTime", 0);
        Do(ChooseLevel1);
        Do("click Play", "wait 2.2", "click Continue", "wait 0.2");
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Turning sound off saves 1 under "sound". The log is cleared first, so the check after
    /// Buttons sees only that click, which plays no button_click while sound is off.
    /// </summary>
    [Fact]
    public void SettingsSaveSoundAndControls()
    {
        Menu();
        Do("click Settings", "click Sound", "click Tilt");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("btn_off", Get<Image>("Sound").sprite.name);
        Assert.Equal("tilt", PlayerPrefs.GetString("VehicleControl"));
        Assert.Equal("checkbox_on", Get<Image>("Tilt").sprite.name);
        Engine.Printed.Clear();
        Do("click Buttons");
        Assert.False(Printed("button_click"));
        Assert.Equal("checkbox_on", Get<Image>("Buttons").sprite.name);
        Assert.Equal("buttons", PlayerPrefs.GetString("VehicleControl"));
    }

    /// <summary>
    /// Music off saves 1 and stops the SoundController. Clicking again restarts it.
    /// </summary>
    [Fact]
    public void MusicOffStopsTheMusicAndOnRestartsIt()
    {
        Menu();
        var music = Get<AudioSource>("SoundController");
        Do("click Settings", "click Music");
        Assert.False(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Do("click Music");
        Assert.True(music.isPlaying);
        Assert.Equal("btn_on", Get<Image>("Music").sprite.name);
    }

    /// <summary>
    /// NowDate holds DateTime.ToBinary as text, so the test parses it back and expects a time
    /// within the last minute.
    /// </summary>
    [Fact]
    public void QuitDialogNoStaysAndYesQuitsSavingTheDate()
    {
        Menu();
        Do("click Exit", "click No");
        Assert.False(Engine.HasQuit);
        Assert.False(Active("QuitPanel"));
        Do("click Exit", "click Yes");
        Assert.True(Engine.HasQuit);
        Assert.True(PlayerPrefs.HasKey("NowDate"));
        Assert.InRange(System.DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("NowDate"))), System.DateTime.Now.AddMinutes(-1), System.DateTime.Now);
    }

    /// <summary>
    /// Closing through CloseMoreGames shows no interstitial, while closemoregames shows one, and
    /// ExitMoreGameBtnClicked sets the canvas alpha to 0.
    /// </summary>
    [Fact]
    public void MoreGamesOpensThePageAndCloses()
    {
        Menu();
        Do("click MoreGames");
        Assert.True(Printed("open URL: https://play.google.com/store/apps/developer?id="));
        Do("click CloseMoreGames");
        Assert.False(Printed("interstitial shown"));
        Assert.False(Active("MoreGamesCanvas"));
        Do("call MainMenu closemoregames");
        Assert.True(Printed("interstitial shown"));
        Do("call MainMenu ExitMoreGameBtnClicked");
        Assert.Equal(0f, Get<CanvasGroup>("MoreGamesCanvas").alpha);
    }

    [Fact]
    public void RateUsOpensTheStorePage()
    {
        Menu();
        Do("click RateUs");
        Assert.True(Printed("open URL: https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));
    }

    /// <summary>
    /// A second click while the popup is open makes no second clone, and after closing, FreeCash
    /// still leaves exactly one active popup.
    /// </summary>
    [Fact]
    public void FreeCashOpensOncePerPopup()
    {
        Menu();
        Do("click FreeCash", "click FreeCash");
        Assert.Single(Engine.Objects, g => g.name == "FreeCashPopUp(Clone)");
        Do("click CloseFreeCash", "click FreeCash");
        Assert.Single(Engine.Objects, g => g.name == "FreeCashPopUp(Clone)");
        Assert.True(Active("FreeCashPopUp(Clone)"));
    }

    /// <summary>
    /// The panel is partway in (-700 to -1) at 0.5 s and at 0 by 1.5 s. The purchase is logged as
    /// unpaid, and Back destroys the panel.
    /// </summary>
    [Fact]
    public void StoreSlidesInSellsUnpaidAndBackDestroysIt()
    {
        Menu();
        Do("click Store", "wait 0.5");
        Assert.InRange(Find("StorePanel").transform.localPosition.y, -700f, -1f);
        Do("wait 1", "click BuyPack");
        Assert.Equal(0f, Find("StorePanel").transform.localPosition.y);
        Assert.True(Printed("purchase currency_pack_1: unpaid"));
        Do("click StoreBack");
        Assert.Null(Find("StorePanel"));
    }

    /// <summary>
    /// MediumMode tweens to (0,100,0) and back to (-600,100,0), 1.1 s each way.
    /// </summary>
    [Fact]
    public void MissionTweensPlayForwardAndBack()
    {
        Menu();
        Do("click Missions", "wait 1.1");
        Assert.Equal(new Vector3(0, 100, 0), Find("MediumMode").transform.localPosition);
        Do("click MissionsBack", "wait 1.1");
        Assert.Equal(new Vector3(-600, 100, 0), Find("MediumMode").transform.localPosition);
    }

    /// <summary>
    /// The SoundController made on the splash screen is the same instance, and the only one, after
    /// MainMenu loads.
    /// </summary>
    [Fact]
    public void OneSoundControllerLivesAcrossScenes()
    {
        Game.Start("Splash");
        var sound = Get<SoundController>("SoundController");
        Do("click Tap", "wait 0.1");
        Assert.Same(sound, Object.FindObjectOfType<SoundController>());
        Assert.Single(Engine.Objects, g => g.name == "SoundController");
    }

    [Fact]
    public void DailyBonusPlaysTheClick()
    {
        // The log is cleared so that only the DailyBonus click's sound can match.
        Menu();
        Engine.Printed.Clear();
        Do("click DailyBonus");
        Assert.True(Printed("sound: button_click"));
    }
}
