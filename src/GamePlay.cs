/*
 * Runs one level of a chase game. Start picks the thief goal and hint from the loaded scene index,
 * resets health, time scale and panels, and requests ads. Each frame, Update drains health at a
 * per-scene rate and mirrors it on the blood bar. Once health drops below zero, or the thief count
 * reaches zero with health left, Update starts a fail or success end. Both ends share
 * endAnimationPlayOnce, which the rotate functions set to 2 when they swap the dog's animator, and
 * timed coroutines then freeze play with timeScale 0 and show the matching panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Expects every public reference to be assigned in the inspector and the scene to hold objects
/// with exactly the names passed to GameObject.Find, since each panel, the hint cloud and the audio
/// are reached by name.
/// </summary>
public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Update turns this body's gravity on every frame while LevelFailed is true; nothing here
    /// turns it back off.
    /// </summary>
    public Rigidbody DogRig;

    /// <summary>
    /// Carries both camera orbit scripts: the end sequences disable the dog-orbit one and enable
    /// the lion-orbit one, and waitForcameraRotateEnd disables the lion-orbit one again after 3
    /// seconds.
    /// </summary>
    public GameObject LionMainCamera;
    public GameObject LeftJoyStick;
    public GameObject RightJoyStick;

    int endAnimationPlayOnce;
    public Animator Dog;
    public RuntimeAnimatorController Dies;
    public RuntimeAnimatorController Bite;

    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads until Start
    /// resets it to 10, which is a full bar.
    /// </summary>
    public static float palyerhealth;
    public UISprite playerBloodbar;
    /// <summary>
    /// While either flag is true, Update calls the matching rotate function every frame;
    /// waitForcameraRotateEnd clears both.
    /// </summary>
    public bool LevelFailed;
    public bool LevelComplete;
    public UILabel EnemyesLabel;
    /// <summary>
    /// Thieves still to catch: Start sets it per scene, EnemyDeadDecrement lowers it, and a value
    /// at or below zero with health above zero ends the level as a success.
    /// </summary>
    public int TotalEnmyes;

    public bool ShowHintPanel;
    public UILabel HintLabel;

    /// <summary>
    /// Active during play; pause and every end coroutine deactivate it, and only ResumeButton
    /// activates it again.
    /// </summary>
    public GameObject KGFMAPSystemOBJ;




    // Use this for initialization
    void Start()
    {

        // The scene index picks the goal. Scenes 1 to 6 ask for 1 to 6 thieves, scenes 7 to 10 ask
        // for 2 to 5, scene 11 asks for 8 and scene 12 for 10. Any other index leaves TotalEnmyes
        // at its inspector value and the hint text unchanged.
        if (Application.loadedLevel == 1)
        {
            TotalEnmyes = 1;
            HintLabel.text = "Caught 1 Thief For Complete the Current Level";
        }
        if (Application.loadedLevel == 2)
        {
            HintLabel.text = "Caught 2 Thief For Complete the Current Level";
            TotalEnmyes = 2;
        }
        if (Application.loadedLevel == 3)
        {
            HintLabel.text = "Caught 3 Thief For Complete the Current Level";
            TotalEnmyes = 3;
        }
        if (Application.loadedLevel == 4)
        {
            HintLabel.text = "Caught 4 Thief For Complete the Current Level";
            TotalEnmyes = 4;
        }
        if (Application.loadedLevel == 5)
        {
            HintLabel.text = "Caught 5 Thief For Complete the Current Level";
            TotalEnmyes = 5;
        }
        if (Application.loadedLevel == 6)
        {
            HintLabel.text = "Caught 6 Thief For Complete the Current Level";
            TotalEnmyes = 6;
        }


        if (Application.loadedLevel == 7)
        {
            HintLabel.text = "Caught 2 Thief For Complete the Current Level";
            TotalEnmyes = 2;
        }
        if (Application.loadedLevel == 8)
        {
            HintLabel.text = "Caught 3 Thief For Complete the Current Level";
            TotalEnmyes = 3;
        }
        if (Application.loadedLevel == 9)
        {
            HintLabel.text = "Caught 4 Thief For Complete the Current Level";
            TotalEnmyes = 4;
        }
        if (Application.loadedLevel == 10)
        {
            HintLabel.text = "Caught 5 Thief For Complete the Current Level";
            TotalEnmyes = 5;
        }

        if (Application.loadedLevel == 11)
        {
            HintLabel.text = "Caught 8 Thief For Complete the Current Level";
            TotalEnmyes = 8;
        }
        if (Application.loadedLevel == 12)
        {
            HintLabel.text = "Caught 10 Thief For Complete the Current Level";
            TotalEnmyes = 10;
        }

        EnemyesLabel.text = TotalEnmyes.ToString();

        // Because the field is static, a negative value left by a failed run would otherwise
        // trigger the fail end at once. Time.timeScale also survives scene loads, so a scene
        // reached from a frozen panel would otherwise stay frozen.
        palyerhealth = 10f;
        LevelFailed = false;
        LevelComplete = false;
        Time.timeScale = 1f;
        // A value of 1 means the level has neither failed nor completed, so the dog's animator
        // controller has not been swapped yet. The first Dies or Bite swap sets it to 2, so the
        // fail or complete sequence, the swap and the camera's end start once per scene load even
        // though the rotate functions run every frame.
        endAnimationPlayOnce = 1;
        KGFMAPSystemOBJ.SetActive(true);

        // Caches and shows an interstitial at the default location, then asks Ads_Manager to
        // request its own.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);

        Ads_Manager.ADMOB_INT_REQUEST();

        ShowHintPanel = true;
        // Panels are hidden by alpha rather than deactivated. GameObject.Find returns only active
        // objects, so every later lookup by name depends on these staying active.
        GameObject.Find("GamePlayPanel").GetComponent<UIPanel>().alpha = 1f;
        GameObject.Find("LaveledFailed").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("PausedPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledSuccess").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("CloudeHintPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("CommingSoonPanel").GetComponent<UIPanel>().alpha = 0f;

    }

    // Update is called once per frame
    void Update()
    {

        // Health falls by a per-scene rate per second of scaled time, so it stops while timeScale
        // is 0. Starting from 10, scene 1 at 0.1 per second fails after 100 seconds, and scene 6
        // at 0.01 fails after 1000. Scenes 11 and 12 have no rate here.
        if (Application.loadedLevel == 1)
        {
            palyerhealth -= (Time.deltaTime * 0.1f);
        }
        if (Application.loadedLevel == 2)
        {
            palyerhealth -= (Time.deltaTime * 0.07f);
        }
        if (Application.loadedLevel == 3)
        {
            palyerhealth -= (Time.deltaTime * 0.06f);
        }
        if (Application.loadedLevel == 4)
        {
            palyerhealth -= (Time.deltaTime * 0.04f);
        }
        if (Application.loadedLevel == 5)
        {
            palyerhealth -= (Time.deltaTime * 0.02f);
        }
        if (Application.loadedLevel == 6)
        {
            palyerhealth -= (Time.deltaTime * 0.01f);
        }


        if (Application.loadedLevel == 7)
        {
            palyerhealth -= (Time.deltaTime * 0.1f);
        }
        if (Application.loadedLevel == 8)
        {
            palyerhealth -= (Time.deltaTime * 0.09f);
        }
        if (Application.loadedLevel == 9)
        {
            palyerhealth -= (Time.deltaTime * 0.07f);
        }
        if (Application.loadedLevel == 10)
        {
            palyerhealth -= (Time.deltaTime * 0.05f);
        }
        // Maps health from 0–10 onto a fill of 0–1, so a health of 4 shows a fill of 0.4.
        playerBloodbar.fillAmount = palyerhealth / 10;

        // This starts the fail sequence once: the rotate function below swaps the animator in the
        // same frame, which sets endAnimationPlayOnce to 2.
        if (palyerhealth < 0f && endAnimationPlayOnce == 1)
        {
            StartCoroutine(waitForLevelFailed());
            LevelFailed = true;
        }

        // Runs every frame until waitForcameraRotateEnd clears the flag about 3 seconds later.
        if (LevelFailed)
        {
            CamerarotateFunction();
            DogRig.useGravity = true;
        }

        // The success checks below set LevelComplete, so this call runs in the frame after success
        // and swaps in Bite before those checks run again.
        if (LevelComplete)
        {
            CamerarotateBiteFunction();
        }

        // Scenes 1 to 10 each repeat this test. Requiring health above zero keeps it apart from
        // the fail test within a frame. The scene's PlayerPrefs key is raised to the scene number,
        // and GetInt returns 0 for a missing key. So a first clear of scene 3 stores 3 under
        // PPThree, while a value already at 3 or more is left alone.
        if (Application.loadedLevel == 1)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";
                if (PlayerPrefs.GetInt("PPOne") < 1)
                {
                    PlayerPrefs.SetInt("PPOne", 1);
                }
            }
        }

        if (Application.loadedLevel == 2)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPTwo") < 2)
                {
                    PlayerPrefs.SetInt("PPTwo", 2);
                }
            }
        }

        if (Application.loadedLevel == 3)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPThree") < 3)
                {
                    PlayerPrefs.SetInt("PPThree", 3);
                }
            }
        }

        if (Application.loadedLevel == 4)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPFour") < 4)
                {
                    PlayerPrefs.SetInt("PPFour", 4);
                }
            }
        }

        if (Application.loadedLevel == 5)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPFive") < 5)
                {
                    PlayerPrefs.SetInt("PPFive", 5);
                }
            }
        }

        if (Application.loadedLevel == 6)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPSix") < 6)
                {
                    PlayerPrefs.SetInt("PPSix", 6);
                }
            }
        }

        if (Application.loadedLevel == 7)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPSeven") < 7)
                {
                    PlayerPrefs.SetInt("PPSeven", 7);
                }
            }
        }

        if (Application.loadedLevel == 8)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPEight") < 8)
                {
                    PlayerPrefs.SetInt("PPEight", 8);
                }
            }
        }

        if (Application.loadedLevel == 9)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForLevelSuccessfull());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPNine") < 9)
                {
                    PlayerPrefs.SetInt("PPNine", 9);
                }
            }
        }

        // Scene 10 shows the coming-soon panel after 3 seconds in place of the success panel after
        // 5.
        if (Application.loadedLevel == 10)
        {
            if (TotalEnmyes <= 0 && palyerhealth > 0 && endAnimationPlayOnce == 1)
            {
                StartCoroutine(waitForComingSoonPanel());
                LevelComplete = true;
                EnemyesLabel.text = TotalEnmyes + "0";

                if (PlayerPrefs.GetInt("PPTen") < 10)
                {
                    PlayerPrefs.SetInt("PPTen", 10);
                }
            }
        }


        // The hint cloud is forced opaque every frame while the flag holds. A waitforHintPanelShow
        // started here hides it and clears the flag 4 scaled seconds after the first frame.
        if (ShowHintPanel)
        {
            GameObject.Find("CloudeHintPanel").GetComponent<UIPanel>().alpha = 1f;
            StartCoroutine(waitforHintPanelShow());
        }
    }

    /// <summary>
    /// Runs every frame while LevelFailed holds. It hands the camera to the lion-orbit script,
    /// disables both joysticks' axes and deactivates the sticks.
    /// </summary>
    public void CamerarotateFunction()
    {



        LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled = true;
        LionMainCamera.GetComponent<CamRotateArroundDog>().enabled = false;
        LeftJoyStick.GetComponent<ETCJoystick>().axisY.enable = false;
        LeftJoyStick.GetComponent<ETCJoystick>().axisX.enable = false;
        RightJoyStick.GetComponent<ETCJoystick>().axisY.enable = false;
        RightJoyStick.GetComponent<ETCJoystick>().axisX.enable = false;

        // This guard stops the controller from being reassigned, and the camera's end from being
        // restarted, every frame. Reassigning it would restart the animation each frame.
        if (endAnimationPlayOnce == 1)
        {
            Dog.runtimeAnimatorController = Dies;
            endAnimationPlayOnce = 2;
            StartCoroutine(waitForcameraRotateEnd());
        }

        LeftJoyStick.SetActive(false);
        RightJoyStick.SetActive(false);
    }

    /// <summary>
    /// Success counterpart of CamerarotateFunction that swaps in Bite. Both share
    /// endAnimationPlayOnce, so whichever runs first while it is 1 does the swap.
    /// </summary>
    public void CamerarotateBiteFunction()
    {

        LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled = true;
        LionMainCamera.GetComponent<CamRotateArroundDog>().enabled = false;
        LeftJoyStick.GetComponent<ETCJoystick>().axisY.enable = false;
        LeftJoyStick.GetComponent<ETCJoystick>().axisX.enable = false;
        RightJoyStick.GetComponent<ETCJoystick>().axisY.enable = false;
        RightJoyStick.GetComponent<ETCJoystick>().axisX.enable = false;

        if (endAnimationPlayOnce == 1)
        {
            Dog.runtimeAnimatorController = Bite;
            endAnimationPlayOnce = 2;
            StartCoroutine(waitForcameraRotateEnd());
        }

        LeftJoyStick.SetActive(false);
        RightJoyStick.SetActive(false);
    }

    /// <summary>
    /// After 3 scaled seconds, stops the lion-orbit camera and clears both end flags, which ends
    /// the per-frame rotate calls. endAnimationPlayOnce stays at 2, so neither end restarts.
    /// </summary>
    IEnumerator waitForcameraRotateEnd()
    {
        yield return new WaitForSeconds(3f);
        LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled = false;
        LevelFailed = false;
        LevelComplete = false;

    }

    /// <summary>
    /// Uses the same 3-second wait as the camera end started in the same frame, so the camera stops
    /// as the failed panel appears. timeScale 0 then freezes play and the health drain.
    /// </summary>
    IEnumerator waitForLevelFailed()
    {
        yield return new WaitForSeconds(3f);
        SoundOff();
        Time.timeScale = 0f;
        GameObject.Find("GamePlayPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("PausedPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledFailed").GetComponent<UIPanel>().alpha = 1f;
        GameObject.Find("LaveledSuccess").GetComponent<UIPanel>().alpha = 0f;
        KGFMAPSystemOBJ.SetActive(false);


        LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled = false;
    }

    /// <summary>
    /// Waits 5 seconds, 2 longer than the camera end, so the lion camera has already stopped when
    /// the success panel shows and play freezes.
    /// </summary>
    IEnumerator waitForLevelSuccessfull()
    {
        yield return new WaitForSeconds(5f);
        SoundOff();
        Time.timeScale = 0f;
        GameObject.Find("GamePlayPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("PausedPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledFailed").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledSuccess").GetComponent<UIPanel>().alpha = 1f;
        GameObject.Find("CommingSoonPanel").GetComponent<UIPanel>().alpha = 0f;


        LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled = false;
        KGFMAPSystemOBJ.SetActive(false);
    }

    /// <summary>
    /// Mirrors the success end with a 3-second wait and the coming-soon panel; only scene 10 starts
    /// it.
    /// </summary>
    IEnumerator waitForComingSoonPanel()
    {
        yield return new WaitForSeconds(3f);
        SoundOff();
        Time.timeScale = 0f;
        GameObject.Find("GamePlayPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("PausedPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledFailed").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledSuccess").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("CommingSoonPanel").GetComponent<UIPanel>().alpha = 1f;


        LionMainCamera.GetComponent<CAMRotateArroundLion>().enabled = false;
        KGFMAPSystemOBJ.SetActive(false);
    }

    /// <summary>
    /// Each call lowers the count by one and refreshes the label. There is no floor, and any value
    /// at or below zero meets Update's success test.
    /// </summary>
    public void EnemyDeadDecrement()
    {
        TotalEnmyes--;
        EnemyesLabel.text = TotalEnmyes.ToString();

    }

    /// <summary>
    /// Freezing scaled time also halts the health drain and any pending WaitForSeconds coroutine
    /// until ResumeButton restores it.
    /// </summary>
    public void PauseButton()
    {
        Time.timeScale = 0f;
        SoundOff();
        LeftJoyStick.SetActive(false);
        RightJoyStick.SetActive(false);
        GameObject.Find("GamePlayPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("PausedPanel").GetComponent<UIPanel>().alpha = 1f;
        GameObject.Find("LaveledFailed").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledSuccess").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("CommingSoonPanel").GetComponent<UIPanel>().alpha = 0f;
        KGFMAPSystemOBJ.SetActive(false);
        Ads_Manager.ShowInterstitial();
    }

    /// <summary>
    /// Undoes PauseButton by restoring time, sound, joysticks, the play panel and the map, then
    /// loads a display ad.
    /// </summary>
    public void ResumeButton()
    {
        Time.timeScale = 1f;
        SoundOn();
        LeftJoyStick.SetActive(true);
        RightJoyStick.SetActive(true);
        GameObject.Find("GamePlayPanel").GetComponent<UIPanel>().alpha = 1f;
        GameObject.Find("PausedPanel").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledFailed").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("LaveledSuccess").GetComponent<UIPanel>().alpha = 0f;
        GameObject.Find("CommingSoonPanel").GetComponent<UIPanel>().alpha = 0f;
        KGFMAPSystemOBJ.SetActive(true);

        AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAd();
    }

    public void MainmenuButton()
    {
        Application.LoadLevel(0);
        Ads_Manager.ShowInterstitial();
    }

    /// <summary>
    /// timeScale must be reset before reloading, because pause and the end panels leave it at 0 and
    /// the value survives the load.
    /// </summary>
    public void RestartButton()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
        Ads_Manager.ShowInterstitial();
    }

    /// <summary>
    /// Loads the next build index; Start in that scene then picks its goal from the new index.
    /// </summary>
    public void NextButton()
    {
        Ads_Manager.ShowInterstitial();
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    /// <summary>
    /// Each of these handlers opens a store listing through Application.OpenURL.
    /// </summary>
    public void RateButton()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.flying.police.chase.dog");
    }

    public void Icon1()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.draggonwarriorattack");
    }

    public void Icon2()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.lonesniperarmyshooterwinter");
    }
    public void Icon3()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.bankrobbery.crime.scene");
    }

    public void Icon4()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.jail.breakout.prison&hl=en");
    }

    public void Icon5()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.elitecommandosnipermission");
    }

    public void Icon6()
    {
        Application.OpenURL("market://details?id=com.gartera.dev.crocodileattacksim");
    }

    /// <summary>
    /// Waits in scaled time, so pausing before 4 seconds have passed keeps the hint up longer.
    /// </summary>
    IEnumerator waitforHintPanelShow()
    {
        yield return new WaitForSeconds(4f);
        GameObject.Find("CloudeHintPanel").GetComponent<UIPanel>().alpha = 0f;
        ShowHintPanel = false;

    }
    /// <summary>
    /// Both methods toggle mute on the AudioSource of the object named NGUICamera. Pause and every
    /// end coroutine call SoundOff, and only ResumeButton calls SoundOn.
    /// </summary>
    public void SoundOn()
    {
        GameObject.Find("NGUICamera").GetComponent<AudioSource>().mute = false;
    }

    public void SoundOff()
    {
        GameObject.Find("NGUICamera").GetComponent<AudioSource>().mute = true;
    }

}
