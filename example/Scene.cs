// A level's scene as the example host builds it in place of Unity's scene files, and its frames.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Names of the panels Build creates; tests and Host.Show read their alpha in this order.
    /// </summary>
    public static readonly string[] Panels = { "GamePlayPanel", "LaveledFailed", "PausedPanel", "LaveledSuccess", "CloudeHintPanel", "CommingSoonPanel" };

    /// <summary>
    /// Engine.Load calls this after clearing the scene and before running Start. Level 0 and
    /// anything outside 1 to 12 leave an empty scene after printing why, and every level from 1 to
    /// 12 gets the same objects.
    /// </summary>
    public static void Build(int level)
    {
        if (level == 0)
        {
            Console.WriteLine("Level 0 is the main menu: it holds none of these scripts.");
            return;
        }
        if (level < 1 || level > 12)
        {
            Console.WriteLine($"There is no scene {level}.");
            return;
        }
        foreach (string panel in Panels)
        {
            new GameObject(panel).AddComponent<UIPanel>();
        }
        new GameObject("NGUICamera").AddComponent<AudioSource>();
        // These tags are the ones the host's enter and exit commands look up with FindWithTag.
        new GameObject("FlyCube") { tag = "flycube" }.AddComponent<Collider>();
        new GameObject("Earth") { tag = "earth" }.AddComponent<Collider>();

        GameObject dog = new GameObject("Dog");
        Animator anim = dog.AddComponent<Animator>();
        anim.runtimeAnimatorController = new RuntimeAnimatorController { name = "Dog" };
        Rigidbody body = dog.AddComponent<Rigidbody>();
        dog.AddComponent<DogController>();
        ETDogControll touch = dog.AddComponent<ETDogControll>();
        touch.JoyStick = Stick("LeftJoyStick");
        touch.JoyStickRight = Stick("RightJoyStick");
        touch.LeftFireParticle = new GameObject("LeftFireParticle");
        touch.RightFireParticle = new GameObject("RightFireParticle");

        GameObject camera = new GameObject("LionMainCamera");
        // With the dog at the origin, rotating about it keeps this camera on a circle of radius 6
        // at height 3, which the camera test checks.
        camera.transform.position = new Vector3(0, 3, -6);
        CAMRotateArroundLion lionCamera = camera.AddComponent<CAMRotateArroundLion>();
        lionCamera.target = dog.transform;
        lionCamera.enabled = false;
        camera.AddComponent<CamRotateArroundDog>().target = dog.transform;

        // The engine runs Start and Update in object creation order, so any scripts on the dog run
        // before those on the camera and on GamePlay.
        GamePlay play = new GameObject("GamePlay").AddComponent<GamePlay>();
        play.DogRig = body;
        play.Dog = anim;
        play.LionMainCamera = camera;
        play.LeftJoyStick = touch.JoyStick;
        play.RightJoyStick = touch.JoyStickRight;
        play.Dies = new RuntimeAnimatorController { name = "Dies" };
        play.Bite = new RuntimeAnimatorController { name = "Bite" };
        play.playerBloodbar = new GameObject("PlayerBloodbar").AddComponent<UISprite>();
        play.EnemyesLabel = new GameObject("EnemyesLabel").AddComponent<UILabel>();
        play.HintLabel = new GameObject("HintLabel").AddComponent<UILabel>();
        play.KGFMAPSystemOBJ = new GameObject("KGFMAPSystemOBJ");
    }

    static GameObject Stick(string name)
    {
        GameObject stick = new GameObject(name);
        stick.AddComponent<ETCJoystick>();
        return stick;
    }

    // Runs that many seconds of frames, 60 a second.
    public static void Wait(float seconds)
    {
        // The frame count is rounded: wait 3.9 gives 234 frames and wait 0.05 gives 3.
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
        {
            Engine.Frame(1f / 60);
        }
    }
}
