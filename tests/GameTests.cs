/*
 * Drives the game's scripts through Host.Run, the same typed commands the example host reads, then
 * checks the scene's objects, static game values and captured console lines. Each test first loads
 * a level, which clears the engine's objects and coroutines. Waits are whole 60 Hz frames, so
 * timings are checked just before and just after a threshold rather than at it. State that loading
 * leaves alone, such as Time's clock and scale, held keys and PlayerPrefs, carries from one test
 * to the next.
 */
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time on the engine stand-in's static scene.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test captures only its own console lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Engine.buildScene = Scene.Build;
    }

    /// <summary>
    /// These helpers look objects up by name in the loaded scene and throw NullReferenceException
    /// when it holds none, as on level 0.
    /// </summary>
    static GamePlay Play => GameObject.Find("GamePlay").GetComponent<GamePlay>();
    static ETDogControll TouchDog => GameObject.Find("Dog").GetComponent<ETDogControll>();
    static float Panel(string name) => GameObject.Find(name).GetComponent<UIPanel>().alpha;
    static bool Muted => GameObject.Find("NGUICamera").GetComponent<AudioSource>().mute;
    static bool Running => Play.Dog.GetBool("isrunning");

    [Fact]
    public void LevelStartsWithItsThievesHintFullHealthAndAds()
    {
        Host.Run("level 8");
        Assert.Equal(3, Play.TotalEnmyes);
        Assert.Equal("3", Play.EnemyesLabel.text);
        Assert.Equal("Caught 3 Thief For Complete the Current Level", Play.HintLabel.text);
        Assert.Equal(10f, GamePlay.palyerhealth);
        // In Scene.Panels order, only GamePlayPanel shows at start.
        Assert.Equal(new[] { 1f, 0, 0, 0, 0, 0 }, Scene.Panels.Select(Panel));
        Assert.Contains("Chartboost.cacheInterstitial(Default)", output.ToString());
        Assert.Contains("Chartboost.showInterstitial(Default)", output.ToString());
        Assert.Contains("Ads_Manager.ADMOB_INT_REQUEST", output.ToString());
    }

    [Fact]
    public void HealthDrainsAtTheLevelRateAndTheBloodBarFollows()
    {
        Host.Run("level 2");
        Host.Run("wait 10");
        // Ten seconds at level 2 take health from 10 to 9.3, a drain of 0.07 a second, and the
        // bar's 0.93 is that health divided by 10. At level 11 health stays full.
        Assert.Equal(9.3f, GamePlay.palyerhealth, 3);
        Assert.Equal(0.93f, Play.playerBloodbar.fillAmount, 3);
        Host.Run("level 11");
        Host.Run("wait 10");
        Assert.Equal(10f, GamePlay.palyerhealth);
    }

    [Fact]
    public void HintPanelShowsAtStartAndHidesFourSecondsLater()
    {
        Host.Run("level 1");
        // 3.9 seconds is 234 frames, just short of the four-second hide; 0.2 seconds more passes
        // it.
        Host.Run("wait 3.9");
        Assert.Equal(1f, Panel("CloudeHintPanel"));
        Host.Run("wait 0.2");
        Assert.Equal(0f, Panel("CloudeHintPanel"));
        Assert.False(Play.ShowHintPanel);
    }

    [Fact]
    public void CaughtThiefCountsDownAndTheLabelFollows()
    {
        Host.Run("level 3");
        Host.Run("send GamePlay EnemyDeadDecrement");
        Assert.Equal(2, Play.TotalEnmyes);
        Assert.Equal("2", Play.EnemyesLabel.text);
    }

    [Fact]
    public void LevelCompletesWithNoThievesLeft()
    {
        Host.Run("level 1");
        Host.Run("send GamePlay EnemyDeadDecrement");
        // A short wait lets the game's completion steps run after the last thief.
        Host.Run("wait 0.1");
        Assert.Equal("Bite", Play.Dog.runtimeAnimatorController.name);
        Assert.Equal("00", Play.EnemyesLabel.text);
        Assert.False(Play.LeftJoyStick.activeSelf || Play.RightJoyStick.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PPOne"));
        // Clearing the controller shows whether the game sets one again. At 4.9 seconds after the
        // last thief it has not, and the success panel is still hidden; by 5.1 seconds the panel
        // shows.
        Play.Dog.runtimeAnimatorController = null;
        Host.Run("wait 4.8");
        Assert.Null(Play.Dog.runtimeAnimatorController);
        Assert.Equal(0f, Panel("LaveledSuccess"));
        Host.Run("wait 0.2");
        Assert.Equal(1f, Panel("LaveledSuccess"));
        Assert.True(Muted);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled || Play.LevelComplete);

        Host.Run("level 10");
        for (int i = 0; i < 5; i++)
        {
            Host.Run("send GamePlay EnemyDeadDecrement");
        }
        // Level 10 has five thieves; there the coming-soon panel shows within 3.1 seconds in place
        // of the success panel, and PPTen holds 10.
        Host.Run("wait 3.1");
        Assert.Equal(1f, Panel("CommingSoonPanel"));
        Assert.Equal(0f, Panel("LaveledSuccess"));
        Assert.Equal(10, PlayerPrefs.GetInt("PPTen"));
    }

    [Fact]
    public void LevelFailsBelowZeroHealth()
    {
        Host.Run("level 1");
        // By 101 seconds, level 1's health has fallen below zero and the dog has the death
        // controller.
        Host.Run("wait 101");
        Assert.Equal("Dies", Play.Dog.runtimeAnimatorController.name);
        Assert.False(Play.LeftJoyStick.activeSelf || Play.RightJoyStick.activeSelf);
        ETCJoystick left = Play.LeftJoyStick.GetComponent<ETCJoystick>(), right = Play.RightJoyStick.GetComponent<ETCJoystick>();
        Assert.False(left.axisX.enable || left.axisY.enable || right.axisX.enable || right.axisY.enable);
        Assert.True(Play.LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled);
        Assert.False(Play.LionMainCamera.GetComponent<CamRotateArroundDog>().enabled);
        Assert.Equal(0f, Panel("LaveledFailed"));
        // As in the completion test, the cleared controller stays null while the failed panel
        // appears within 2.1 seconds.
        Play.Dog.runtimeAnimatorController = null;
        Host.Run("wait 2.1");
        Assert.Null(Play.Dog.runtimeAnimatorController);
        Assert.Equal(1f, Panel("LaveledFailed"));
        Assert.True(Muted);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled || Play.LevelFailed);
        Assert.False(Play.KGFMAPSystemOBJ.activeSelf);
    }

    [Fact]
    public void PauseStopsTheLevelAndResumeGivesItBack()
    {
        Host.Run("level 1");
        Host.Run("send GamePlay PauseButton");
        // A second of frames after pausing leaves health at full.
        Host.Run("wait 1");
        Assert.Equal(10f, GamePlay.palyerhealth);
        Assert.True(Muted);
        Assert.False(Play.LeftJoyStick.activeSelf || Play.RightJoyStick.activeSelf || Play.KGFMAPSystemOBJ.activeSelf);
        Assert.Equal(new[] { 0f, 1f }, new[] { Panel("GamePlayPanel"), Panel("PausedPanel") });
        Assert.Contains("Ads_Manager.ShowInterstitial", output.ToString());

        Host.Run("send GamePlay ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Muted);
        Assert.True(Play.LeftJoyStick.activeSelf && Play.RightJoyStick.activeSelf && Play.KGFMAPSystemOBJ.activeSelf);
        Assert.Equal(new[] { 1f, 0f }, new[] { Panel("GamePlayPanel"), Panel("PausedPanel") });
        Assert.Contains("AdController.loadAd", output.ToString());
    }

    [Fact]
    public void MenuRestartAndNextLoadTheirLevels()
    {
        Host.Run("level 3");
        GamePlay first = Play;
        // Restart reloads the same level, so GamePlay is a new object; Next then goes to level 4,
        // which has four thieves.
        Host.Run("send GamePlay RestartButton");
        Assert.Equal(3, Application.loadedLevel);
        Assert.NotSame(first, Play);
        Host.Run("send GamePlay NextButton");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(4, Play.TotalEnmyes);
        Host.Run("send GamePlay MainmenuButton");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(GameObject.Find("GamePlay"));
    }

    [Fact]
    public void RateAndIconsOpenTheirStoreAddresses()
    {
        Host.Run("level 1");
        foreach (string button in new[] { "RateButton", "Icon1", "Icon2", "Icon3", "Icon4", "Icon5", "Icon6" })
        {
            Host.Run("send GamePlay " + button);
        }
        // Each of the seven buttons must print its own store address, so seven distinct lines are
        // expected.
        string[] urls = output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL market://details?id=")).ToArray();
        Assert.Equal(7, urls.Distinct().Count());
    }

    [Fact]
    public void KeyboardDogRunsTurnsAndLifts()
    {
        Host.Run("level 1");
        // Input's held keys are static, so each key is released before the next step and none
        // stays down for later tests. One second of W moves the dog 10 units along z.
        Host.Run("key W down");
        Host.Run("wait 1");
        Assert.Equal(10f, Play.Dog.transform.position.z, 3);
        Assert.True(Running);
        Host.Run("key W up");
        Host.Run("key D down");
        Host.Run("wait 0.9");
        Assert.Equal(1f, Play.Dog.transform.forward.x, 3);
        Assert.True(Running);
        Host.Run("key D up");
        Host.Run("key A down");
        Host.Run("wait 0.9");
        Assert.Equal(1f, Play.Dog.transform.forward.z, 3);
        Assert.True(Running);
        Host.Run("key A up");
        Host.Run("key L down");
        Host.Run("wait 0.05");
        // Three frames of L lift the dog to 0.9 and turn gravity off, and W while lifting does not
        // make it run.
        Assert.Equal(0.9f, Play.Dog.transform.position.y, 3);
        Assert.False(Play.DogRig.useGravity);
        Host.Run("key W down");
        Host.Run("wait 0.05");
        Assert.False(Running);
        Host.Run("key W up");
        Host.Run("key L up");
        Host.Run("wait 0.05");
        Assert.True(Play.DogRig.useGravity);
        Assert.False(Running);
    }

    [Fact]
    public void TouchDogWalksFliesAndLands()
    {
        Host.Run("level 1");
        ETCJoystick left = Play.LeftJoyStick.GetComponent<ETCJoystick>(), right = Play.RightJoyStick.GetComponent<ETCJoystick>();
        Host.Run("send Dog JoyStickPressedLeft");
        Assert.Equal(0f, left.axisY.speed);
        // Entering the fly cube and then the earth, each delivered to the dog as OnTriggerEnter,
        // puts it on the ground with drag 100, after which the left stick gets speed 5.
        Host.Run("enter flycube");
        Host.Run("enter earth");
        Assert.True(TouchDog.DogONEarth);
        Assert.Equal(100f, Play.DogRig.drag);
        Host.Run("send Dog JoyStickPressedLeft");
        Assert.Equal(5f, left.axisY.speed);
        Assert.True(Running);
        Host.Run("exit earth");
        Host.Run("exit flycube");
        Assert.Equal(0f, Play.DogRig.drag);

        // The right stick starts flight with speed 15, no gravity and both fire particles on.
        // Ending the press outside the fly cube keeps it flying, while inside the cube it lands.
        Host.Run("send Dog JoyStickPressedRight");
        Assert.Equal(15f, right.axisY.speed);
        Assert.False(Play.DogRig.useGravity);
        Assert.True(TouchDog.FlyDog && TouchDog.LeftFireParticle.activeSelf && TouchDog.RightFireParticle.activeSelf);
        Host.Run("send Dog JoyStickPressedLeft");
        Assert.Equal(15f, left.axisY.speed);
        Assert.False(Running);
        Host.Run("send Dog JoyStickPressedRightEnd");
        Assert.True(TouchDog.FlyDog);

        Host.Run("enter flycube");
        Host.Run("send Dog JoyStickPressedRightEnd");
        Assert.Equal(0f, right.axisY.speed);
        Assert.True(Play.DogRig.useGravity);
        Assert.False(TouchDog.FlyDog || TouchDog.LeftFireParticle.activeSelf || TouchDog.RightFireParticle.activeSelf);
    }

    [Fact]
    public void CamerasTurnAroundTheDogWhileOn()
    {
        Host.Run("level 1");
        Transform camera = Play.LionMainCamera.transform;
        Host.Run("wait 1");
        // The dog camera turns 10 degrees a second about the dog at the origin, so from z = -6 one
        // second gives -6 cos 10°. The lion camera's 30 degrees over one more second brings the
        // total to 40°, and the height stays 3 because the axis is up.
        Assert.Equal(-6f * MathF.Cos(MathF.PI / 18), camera.position.z, 3);
        camera.GetComponent<CamRotateArroundDog>().enabled = false;
        camera.GetComponent<CAMRotateArroundLion>().enabled = true;
        Host.Run("wait 1");
        Assert.Equal(-6f * MathF.Cos(MathF.PI * 40 / 180), camera.position.z, 3);
        Assert.Equal(3f, camera.position.y, 3);
        camera.GetComponent<CAMRotateArroundLion>().enabled = false;
        Vector3 stopped = camera.position;
        Host.Run("wait 1");
        Assert.Equal(stopped, camera.position);
    }

    [Fact]
    public void HostReportsWhatItCannotDo()
    {
        foreach (string line in new[] { "level 0", "level 13", "jump", "level x", "key Q down", "send Nobody Bark", "enter lava" })
        {
            Host.Run(line);
        }
        // The seven lines print eight. Level x throws before loading, so the scene left by level
        // 13 is empty, and enter lava reports both the missing Dog and the missing tag.
        Assert.Equal(8, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }
}
