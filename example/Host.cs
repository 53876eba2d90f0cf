// The example host's typed commands: load a level, run frames, hold keys, send messages, meet
// triggers and show the scene's state.
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each input line is split into words and dispatched on its first word and its word count. A line
/// matching no case prints Unknown command. Any exception a command throws is printed as its type
/// name and message, so Program's read loop keeps going.
/// </summary>
public static class Host
{
    /// <summary>
    /// PlayerPrefs keys that Show reports, in this order; keys not yet set are left out of the
    /// report.
    /// </summary>
    static readonly string[] LevelKeys = { "PPOne", "PPTwo", "PPThree", "PPFour", "PPFive", "PPSix", "PPSeven", "PPEight", "PPNine", "PPTen" };

    public static void Run(string line)
    {
        // Empty entries are dropped, so doubled spaces still give the expected word count. A blank
        // line gives no words, which FirstOrDefault turns into null for the null case to ignore.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "level" when words.Length == 2:
                    // Invariant culture parses the same on every machine; a non-number such as
                    // level x throws FormatException, which the catch below prints.
                    Application.LoadLevel(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "wait" when words.Length == 2:
                    Scene.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                // The key name must match a KeyCode member exactly, case included, so key Q down
                // falls through to Unknown command rather than reaching Enum.Parse.
                case "key" when words.Length == 3 && Enum.GetNames<KeyCode>().Contains(words[1]) && words[2] is "down" or "up":
                    Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[2] == "down");
                    break;
                case "send" when words.Length == 3:
                    // Find has already printed when the object is missing, and the
                    // null-conditional call then skips the send.
                    Find(words[1])?.SendMessage(words[2]);
                    break;
                case "enter" when words.Length == 2:
                    Trigger("OnTriggerEnter", words[1]);
                    break;
                case "exit" when words.Length == 2:
                    Trigger("OnTriggerExit", words[1]);
                    break;
                case "show" when words.Length == 1:
                    Show();
                    break;
                default:
                    Console.WriteLine($"Unknown command: {line}");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"{e.GetType().Name}: {e.Message}");
        }
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine($"No object {name} in this scene.");
        }
        return found;
    }

    /// <summary>
    /// Delivers a trigger message to the object named Dog, passing the first active object with the
    /// tag as the other collider. A missing dog is reported by Find and skipped, and a missing tag
    /// is reported here. A tagged object without a Collider sends null.
    /// </summary>
    static void Trigger(string message, string tag)
    {
        GameObject dog = Find("Dog");
        GameObject other = GameObject.FindWithTag(tag);
        if (other == null)
        {
            Console.WriteLine($"No collider tagged {tag} in this scene.");
        }
        else
        {
            dog?.SendMessage(message, other.GetComponent<Collider>());
        }
    }

    static void Show()
    {
        Console.WriteLine($"level: {Application.loadedLevel}  timeScale: {Time.timeScale}");
        // The first line prints for any scene; the rest needs a GamePlay object, so level 0 or an
        // unbuilt level shows only the level and the time scale.
        GamePlay play = GameObject.Find("GamePlay")?.GetComponent<GamePlay>();
        if (play != null)
        {
            Console.WriteLine($"health: {GamePlay.palyerhealth:F2}  blood bar: {play.playerBloodbar.fillAmount:F3}");
            Console.WriteLine($"thieves left: {play.TotalEnmyes}  EnemyesLabel: {play.EnemyesLabel.text}");
            Console.WriteLine($"HintLabel: {play.HintLabel.text}");
            // Panels are looked up by name without a check; a missing one throws, and Run's catch
            // prints the exception in place of the rest of the report.
            Console.WriteLine("panels: " + string.Join(", ", Scene.Panels.Select(p => $"{p} {GameObject.Find(p).GetComponent<UIPanel>().alpha}")));
            Console.WriteLine($"sound muted: {GameObject.Find("NGUICamera").GetComponent<AudioSource>().mute}  map active: {play.KGFMAPSystemOBJ.activeSelf}");
            foreach (GameObject stick in new[] { play.LeftJoyStick, play.RightJoyStick })
            {
                ETCJoystick joystick = stick.GetComponent<ETCJoystick>();
                Console.WriteLine($"{stick.name}: active {stick.activeSelf}  axisX enable {joystick.axisX.enable} speed {joystick.axisX.speed}  axisY enable {joystick.axisY.enable} speed {joystick.axisY.speed}");
            }
            Transform dog = play.Dog.transform;
            ETDogControll touch = dog.GetComponent<ETDogControll>();
            Console.WriteLine($"dog: position {dog.position}  facing {dog.forward}  gravity {play.DogRig.useGravity}  drag {play.DogRig.drag}  isrunning {play.Dog.GetBool("isrunning")}  animator {play.Dog.runtimeAnimatorController.name}");
            Console.WriteLine($"fire particles: left {touch.LeftFireParticle.activeSelf} right {touch.RightFireParticle.activeSelf}  FlyDog {touch.FlyDog}  DogONEarth {touch.DogONEarth}");
            Transform camera = play.LionMainCamera.transform;
            Console.WriteLine($"camera: CAMRotateArroundLion {camera.GetComponent<CAMRotateArroundLion>().enabled}  CamRotateArroundDog {camera.GetComponent<CamRotateArroundDog>().enabled}  position {camera.position}");
        }
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", LevelKeys.Where(PlayerPrefs.HasKey).Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
    }
}
