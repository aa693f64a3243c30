/*
 * Drives the GamePlay and Animation scenes through scripted steps (clicks, stick drags, named
 * method calls and waits) and asserts what the hero, camera, targets, traffic, cutscenes, faders
 * and level-complete screen do. Each test starts a scene through Game.Start, passes text steps to
 * Game.Run through the inherited Do, and reads results back by object name from Engine.Objects,
 * Engine.Printed, PlayerPrefs and the UIController and UIManager statics. Tests that control the
 * hero first call StartingAnimation EndAnim, which hands control from the opening cutscene to the
 * player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using State = FlyingPlayerController.PlayerState;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// EndAnim enables ControlButtons and MainCamera (see the cutscene test), so hero tests can use
    /// the stick and buttons at once.
    /// </summary>
    static void Play()
    {
        Game.Start("GamePlay");
        Do("call StartingAnimation EndAnim");
    }

    /// <summary>
    /// Sets MissionMode_1 to 1 so level 1 is the furthest unlocked level before the LevelComplete
    /// panel is shown, then waits 0.1 s before the assertions read its results.
    /// </summary>
    static void Complete()
    {
        Game.Start("GamePlay");
        PlayerPrefs.SetInt("MissionMode_1", 1);
        Do("call LevelComplete SetActive true", "wait 0.1");
    }

    static float Y(string name) => Find(name).transform.position.y;
    static float Z(string name) => Find(name).transform.position.z;
    static string Label(string name) => Get<Text>(name).text;
    static Animator Hero() => Get<Animator>("Player");
    static FlyingPlayerController Player() => Get<FlyingPlayerController>("Player");
    /// <summary>
    /// eulerAngles gives degrees from 0 to 360, so the flight test compares the pitch against 30,
    /// 60 and 90.
    /// </summary>
    static float Pitch() => Find("Player").transform.localRotation.eulerAngles.x;
    /// <summary>
    /// Counts objects with exactly this name, so a second spawned clone shows up as 2.
    /// </summary>
    static int Clones(string name) => Engine.Objects.Count(g => g.name == name);

    /// <summary>
    /// With no star and no rings the bonuses are 100, 0 and 0, for a total of 100. LevelStar 2 is
    /// saved under mode 1, level 1, and MissionMode_1 goes from 1 to 2. After 2 s the game is
    /// frozen with timeScale 0, and Next restores 1 before loading MainMenu.
    /// </summary>
    [Fact]
    public void LevelCompleteShowsBonusSavesStarsUnlocksAndFreezes()
    {
        Complete();
        Assert.Equal(new[] { "100", "0", "0", "100" }, new[] { "LevelBonus", "StarBonus", "RingBonus", "TotalBonus" }.Select(Label));
        Assert.Equal(2, UIController.LevelStar);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionModeStars_1_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("MissionMode_1"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Energy"));
        Assert.Equal(100, Constants.GetTotalScore());
        Do("wait 2");
        Assert.Equal(0f, Time.timeScale);
        Do("click Next");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The collected star adds 50 and four ring crossings add 20, so 100 + 50 + 20 = 170, which
    /// also becomes the saved total.
    /// </summary>
    [Fact]
    public void LevelCompleteAddsStarAndRingBonus()
    {
        UIManager.isStarCollect = true;
        UIManager.RingCrossingCounter = 4;
        Complete();
        Assert.Equal(new[] { "50", "20", "170" }, new[] { "StarBonus", "RingBonus", "TotalBonus" }.Select(Label));
        Assert.Equal(170, Constants.GetTotalScore());
    }

    /// <summary>
    /// A saved best of 3 stars stays 3 when this run earns fewer.
    /// </summary>
    [Fact]
    public void SavedStarsAreNeverLowered()
    {
        Game.Start("GamePlay");
        PlayerPrefs.SetInt("MissionModeStars_1_1", 3);
        Do("call LevelComplete SetActive true", "wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt("MissionModeStars_1_1"));
    }

    /// <summary>
    /// Progress already stands at 5, so completing level 2 leaves MissionMode_1 at 5.
    /// </summary>
    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        Game.Start("GamePlay");
        PlayerPrefs.SetInt("MissionMode_1", 5);
        UIController.SelectedLevel = 2;
        Do("call LevelComplete SetActive true", "wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("MissionMode_1"));
    }

    /// <summary>
    /// A stick at 0.5 gives the walk sound and standing 0.5, and at 0.9 it gives the run sound and
    /// more than 3 units of extra forward travel in 0.5 s.
    /// </summary>
    [Fact]
    public void HeroWalksOrRunsOnTheJoystick()
    {
        Play();
        Do("drag 0 0.5", "wait 0.5");
        Assert.True(Printed("sound: walk from Player"));
        Assert.Equal(0.5f, Hero().GetFloat("standing"));
        float z = Z("Hero");
        Assert.True(z > 1);
        Do("drag 0 0.9", "wait 0.5");
        Assert.True(Printed("sound: run from Player"));
        Assert.True(Z("Hero") > z + 3);
    }

    /// <summary>
    /// Stick 0.8 gives a pitch of about 30°, 0 gives 60° and -0.5 gives 90°, and at that last pitch
    /// the hero drops at least 5 below cruise height. Landing takes the hero back to ground height
    /// within 12 s, resets Blend and falling, and refills stamina above its value in flight.
    /// </summary>
    [Fact]
    public void HeroFliesPitchesDrainsStaminaAndLands()
    {
        Play();
        Do("click Fly", "drag 0 0.8", "wait 1");
        Assert.Equal(30f, Pitch(), 1f);
        Assert.True(Y("Hero") > 5 && Z("Hero") > 2);
        Do("drag 0 0", "wait 1.5");
        Assert.Equal(60f, Pitch(), 1f);
        float cruise = Y("Hero");
        Do("drag 0 -0.5", "wait 1.5");
        Assert.Equal(90f, Pitch(), 1f);
        Assert.InRange(Y("Hero"), 0f, cruise - 5);
        float stamina = Get<Image>("Stamina").fillAmount;
        Assert.True(stamina < 1);
        Do("release", "click Land", "wait 12");
        Assert.Equal(0f, Y("Hero"), 3);
        Assert.Equal(0f, Hero().GetFloat("Blend"));
        Assert.False(Hero().GetBool("falling"));
        Assert.True(Get<Image>("Stamina").fillAmount > stamina);
    }

    /// <summary>
    /// Carrying reads Blend 2 on the ground, and after a flight the landing returns to
    /// carryingSolider with Blend 3.
    /// </summary>
    [Fact]
    public void FlyingWhileCarryingLandsCarrying()
    {
        Play();
        Do("call Player ChangePlayerToCarrying");
        Assert.True(Active("InHandSoldier"));
        Assert.Equal(2f, Hero().GetFloat("Blend"));
        Do("click Fly", "wait 0.5", "click Land", "wait 3");
        Assert.Equal(State.carryingSolider, Player().playerCurrentState);
        Assert.Equal(3f, Hero().GetFloat("Blend"));
    }

    /// <summary>
    /// After 1 s of walking the hero is in a hurdle zone, because Jump is shown. During the jump a
    /// stick of 0.2 still reads standing 0.5 and the hero keeps moving forward more than 3 units.
    /// Jump is hidden again 1 s later.
    /// </summary>
    [Fact]
    public void JumpInAHurdleZoneIgnoresTheStickForHalfASecond()
    {
        Play();
        Do("drag 0 0.5", "wait 1");
        Assert.True(Active("Jump"));
        float z = Z("Hero");
        Do("click Jump", "drag 0 0.2", "wait 0.3");
        Assert.Equal(0.5f, Hero().GetFloat("standing"));
        Assert.True(Y("Hero") > 0.5f && Z("Hero") > z + 3);
        Do("wait 1");
        Assert.False(Active("Jump"));
    }

    [Fact]
    public void SuperHeroOffHidesHeroButtonsAndCameraUntilOn()
    {
        Play();
        Do("click SuperHeroOff");
        Assert.False(Active("Hero") || Active("SuperHeroButtons") || Active("MainCamera"));
        Do("call Player SuperHeroControls true");
        Assert.True(Active("Hero") && Active("SuperHeroButtons") && Active("MainCamera"));
    }

    /// <summary>
    /// The camera moves after 0.02 s of shaking, and "retrive" puts it back at its exact rest
    /// position.
    /// </summary>
    [Fact]
    public void CameraShakeMovesTheCameraAndRetriveRestoresIt()
    {
        Play();
        var rest = Find("MainCamera").transform.position;
        Do("call Player CameraShake true", "wait 0.02");
        Assert.NotEqual(rest, Find("MainCamera").transform.position);
        Do("call Player CameraShake retrive", "wait 0.1");
        Assert.Equal(rest, Find("MainCamera").transform.position);
    }

    /// <summary>
    /// With the joystick turned off, a full drag moves the hero nowhere, leaves its shadow hidden
    /// and plays no run sound.
    /// </summary>
    [Fact]
    public void DisabledJoystickIgnoresDrags()
    {
        Play();
        Do("call Player EnableJoyStick false", "drag 0 0.9", "wait 0.5");
        Assert.False(Get<EasyJoystick>("MoveJoystick").enable);
        Assert.False(Active("HeroShadow"));
        Assert.Equal(0f, Z("Hero"));
        Assert.False(Printed("sound: run"));
    }

    /// <summary>
    /// Passing false only stops the joystick and clears the player's audio clip. Passing true also
    /// hides the hero model and shadow.
    /// </summary>
    [Fact]
    public void GameOverStopsTheJoystick()
    {
        Play();
        Do("drag 0 0.5", "call Player StopPlayerGameIsOver false");
        Assert.False(Get<EasyJoystick>("MoveJoystick").enable);
        Assert.Null(Get<AudioSource>("Player").clip);
        Do("call Player StopPlayerGameIsOver true");
        Assert.False(Active("HeroModel"));
        Assert.False(Active("HeroShadow"));
    }

    /// <summary>
    /// Timeline: the hero on the car stops it within 0.04 s and sounds the horn. After the hero
    /// moves away the car is still stopped 1.8 s later. A 0.4 s return of the hero keeps it
    /// stopped. 2.2 s after the hero leaves again, the car has moved and the SoundController audio
    /// loops.
    /// </summary>
    [Fact]
    public void TrafficWaitsForTheHeroThenDrivesOn()
    {
        Play();
        var car = Find("TrafficCar").transform;
        Find("Hero").transform.position = car.position;
        Do("wait 0.04");
        var stop = car.position;
        Assert.True(Printed("sound: traffic_horn from SoundController"));
        Find("Hero").transform.position = Vector3.zero;
        Do("wait 1.8");
        Assert.Equal(stop, car.position);
        Find("Hero").transform.position = car.position;
        Do("wait 0.4");
        Assert.Equal(stop, car.position);
        Find("Hero").transform.position = Vector3.zero;
        Do("wait 2.2");
        Assert.NotEqual(stop, car.position);
        Assert.True(Get<AudioSource>("SoundController").loop);
    }

    /// <summary>
    /// Every target takes 100 damage. The bottle hides its mesh and throws its pieces, the oil cans
    /// fall under gravity, and the shooting target plays isDie. The score gained is 10–99 and is
    /// shown as "+score". After 3 s all three targets are back at health 100 and reset.
    /// </summary>
    [Fact]
    public void TargetsBreakAndStandAgain()
    {
        Play();
        Do("call Bottle MakeDamage 100", "call OilCans MakeDamage 100", "call ShootingTarget MakeDamage 100", "wait 0.1");
        Assert.False(Get<MeshRenderer>("Bottle").enabled);
        Assert.True(Active("BottlePiece1") && Get<Rigidbody>("BottlePiece1").velocity.magnitude > 0);
        int score = Get<WaveHandling>("Wave").score;
        Assert.InRange(score, 10, 99);
        Assert.Equal("+" + score, Get<Text>("ScoreText(Clone)").text);
        Assert.True(Get<Rigidbody>("OilCans").useGravity && Get<Rigidbody>("OilCans").velocity.magnitude > 0);
        Assert.True(Get<Animator>("ShootingTarget").GetBool("isDie"));
        Do("wait 3");
        Assert.True(Get<MeshRenderer>("Bottle").enabled);
        Assert.False(Active("BottlePiece1"));
        Assert.All(new[] { "Bottle", "OilCans", "ShootingTarget" }, n => Assert.Equal(100f, Get<TargetHandling>(n).health));
        Assert.False(Get<Animator>("ShootingTarget").GetBool("isDie"));
        Assert.False(Get<Rigidbody>("OilCans").useGravity);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("OilCans").velocity);
    }

    /// <summary>
    /// A second hit on a broken bottle adds no score and spawns no second score text.
    /// </summary>
    [Fact]
    public void ABrokenTargetDoesNotBreakTwice()
    {
        Play();
        Do("call Bottle MakeDamage 100", "wait 0.1");
        int score = Get<WaveHandling>("Wave").score;
        Do("call Bottle MakeDamage 100", "wait 0.1");
        Assert.Equal(score, Get<WaveHandling>("Wave").score);
        Assert.Equal(1, Clones("ScoreText(Clone)"));
    }

    /// <summary>
    /// The blast pushes both soldiers but not the oil cans, and it throws 5 debris clones, each
    /// with speed and a scale of at least 1, which are all gone after 2 s.
    /// </summary>
    [Fact]
    public void ExplosionPushesSoldiersAndThrowsDebris()
    {
        Game.Start("GamePlay");
        Do("call StartingAnimation EnableNextScene 2", "call ExplosionBig SetActive true", "wait 0.02");
        Assert.True(Get<Rigidbody>("Soldier1").velocity.magnitude > 0 && Get<Rigidbody>("Soldier2").velocity.magnitude > 0);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("OilCans").velocity);
        var debris = Engine.Objects.Where(g => g.name == "Debris(Clone)").ToList();
        Assert.Equal(5, debris.Count);
        Assert.All(debris, d => Assert.True(d.GetComponent<Rigidbody>().velocity.magnitude > 0 && d.transform.localScale.x >= 1));
        Do("wait 2");
        Assert.Equal(0, Clones("Debris(Clone)"));
    }

    /// <summary>
    /// Before EndAnim the controls, main camera and old scene are hidden. EndAnim shows them,
    /// leaving the fader at 0.9–0.99 alpha, which falls below 0.6 within 0.5 s, by which time the
    /// loose Gun1 has been destroyed.
    /// </summary>
    [Fact]
    public void FirstRunCutsceneRunsItsScenesThenHandsOver()
    {
        Game.Start("GamePlay");
        Assert.False(Active("ControlButtons") || Active("MainCamera") || Active("OldScene"));
        Do("call StartingAnimation EnableNextScene 0", "call StartingAnimation EnableNextScene 1", "call StartingAnimation EnableNextScene 2");
        Assert.True(!Active("Scene0") && !Active("Scene1") && Active("Scene2"));
        Assert.True(Get<Animator>("CutsceneCamera").GetBool("scene2"));
        Do("call StartingAnimation BlastPlayers");
        Assert.True(Get<Rigidbody>("Soldier1").useGravity && Find("Gun1").transform.parent == null && Get<Rigidbody>("Gun1") != null);
        Do("call StartingAnimation Scene4Events 0", "call StartingAnimation Scene4Events 1", "call StartingAnimation Scene5Event");
        Assert.True(!Find("FirstSoldier").activeSelf && !Find("StretcherSoldiers").activeSelf && Find("WalkingStretcherSoldier").activeSelf);
        Assert.True(!Find("OuterSoldier").activeSelf && Find("InsideTentSoldier").activeSelf);
        Do("call StartingAnimation EndAnim");
        Assert.True(Active("ControlButtons") && Active("MainCamera") && Active("OldScene") && !Active("StartingAnimation"));
        Assert.InRange(Get<CanvasGroup>("ScreenFader").alpha, 0.9f, 0.99f);
        Do("wait 0.5");
        Assert.Null(Find("Gun1"));
        Assert.True(Get<CanvasGroup>("ScreenFader").alpha < 0.6f);
    }

    /// <summary>
    /// In this stub LoadScene only records Engine.pendingScene, so the checks come after Game.Wait.
    /// A PlayerFirstTime of 0 skips the cutscene.
    /// </summary>
    [Fact]
    public void ALaterRunSkipsTheCutscene()
    {
        Game.Start("Splash");
        PlayerPrefs.SetInt("PlayerFirstTime", 0);
        SceneManager.LoadScene("GamePlay");
        Game.Wait(0.02f);
        Assert.False(Active("StartingAnimation"));
        Assert.True(Active("ControlButtons") && Active("MainCamera"));
    }

    /// <summary>
    /// Cumulative times: Camera2 turns on between 4.9 and 5.1 s, Camera_Start is off by 6.1 s,
    /// Camera3 is on by 12.1 s, the customer walks by 17.1 s and is gone by 20.6 s, Taxi2 replaces
    /// Taxi1 by 21.3 s, and the gameplay panel is up by 31.3 s.
    /// </summary>
    [Fact]
    public void TaxiIntroRunsItsTimedSteps()
    {
        Game.Start("Animation");
        Do("wait 4.9");
        Assert.False(Active("Camera2"));
        Do("wait 0.2");
        Assert.True(Active("Camera2"));
        Do("wait 1");
        Assert.False(Active("Camera_Start"));
        Do("wait 6");
        Assert.True(Active("Camera3"));
        float z = Z("Customer");
        Do("wait 5");
        Assert.True(Get<Animator>("Customer").GetBool("walking") && Z("Customer") > z);
        Do("wait 3.5");
        Assert.False(Active("Customer"));
        Do("wait 0.7");
        Assert.True(Active("Taxi2") && !Active("Taxi1"));
        Do("wait 10");
        Assert.True(Active("GamePlay_Panel") && !Active("Animation_Panel"));
    }

    /// <summary>
    /// Skipping at 10.5 s reaches the gameplay panel within 1.1 s. Running 35 s more, well past the
    /// 21.3 s taxi swap, still leaves Camera2 off and Taxi1 shown.
    /// </summary>
    [Fact]
    public void SkippingTheTaxiIntroLeavesNoStepToRun()
    {
        Game.Start("Animation");
        Do("wait 10.5", "click Skip", "wait 1.1");
        Assert.True(Active("GamePlay_Panel") && !Active("Animation_Panel"));
        Assert.Equal(0f, Get<CanvasGroup>("ScreenFader").alpha);
        Assert.True(Get<AudioSource>("Camera").enabled);
        Do("wait 35");
        Assert.True(!Active("Camera2") && Active("Taxi1"));
    }

    /// <summary>
    /// Reshowing the panel restarts its fade from near 0. 61 frames of 1/60 s, just over one
    /// second, bring it to full alpha.
    /// </summary>
    [Fact]
    public void FadePanelFadesInAgainWhenReshown()
    {
        Game.Start("MainMenu");
        Do("wait 1.2", "call FadePanel SetActive false", "call FadePanel SetActive true");
        Assert.InRange(Get<CanvasGroup>("FadePanel").alpha, 0f, 0.1f);
        Do("wait 1.1", "call FadePanel SetActive false", "call FadePanel SetActive true");
        for (int i = 0; i < 61; i++) Engine.Frame(1 / 60f);
        Assert.True(Get<CanvasGroup>("FadePanel").alpha >= 1);
    }

    /// <summary>
    /// FadeIn is midway (0.3–0.7) at 0.5 s and full by 1.1 s. FadeOut is clear by 1.1 s.
    /// </summary>
    [Fact]
    public void ScreenFaderDarkensThenClears()
    {
        Game.Start("GamePlay");
        Do("call ScreenFader FadeIn", "wait 0.5");
        Assert.InRange(Get<CanvasGroup>("ScreenFader").alpha, 0.3f, 0.7f);
        Do("wait 0.6");
        Assert.Equal(1f, Get<CanvasGroup>("ScreenFader").alpha);
        Do("call ScreenFader FadeOut", "wait 1.1");
        Assert.Equal(0f, Get<CanvasGroup>("ScreenFader").alpha);
    }

    /// <summary>
    /// Index 2 gives every child of Stickers the material named gold.
    /// </summary>
    [Fact]
    public void StickersAllTakeTheChosenMaterial()
    {
        Play();
        Do("call Stickers StickersTexturesChange 2");
        var stickers = Engine.Objects.Where(g => g.transform.parent == Find("Stickers").transform).ToList();
        Assert.NotEmpty(stickers);
        Assert.All(stickers, g => Assert.Equal("gold", g.GetComponent<MeshRenderer>().material.name));
    }
}
