// Example host: plays the engine's part for the game's scripts. It builds each scene of the build list
// in code, wired as the editor's inspector would wire them, runs the stand-in's player loop and takes
// the player's input as typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: the build list and its scenes, the typed commands and what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Starts scene 0, or the index given, then runs one typed command a line until the end of input
    /// or quit.
    /// </summary>
    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        Show();
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            if (Command(line))
            {
                Show();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    /// <summary>
    /// Loads the scene of the build index and runs its first frame.
    /// </summary>
    public static void Load(int index)
    {
        PlayerLoop.loadScene = Build;
        SceneManager.LoadScene(index);
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Runs a typed command and the frames it takes; false when the command is not known.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[words.Length];
        bool numeric = true;
        for (int i = 1; i < words.Length; i++)
        {
            numeric &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
        }
        switch (string.Join(" ", words.Take(1).Append(words.Length.ToString())))
        {
            case "click 2":
                Click(words[1]);
                break;
            case "key 2" when words[1] == "space":
                Input.keyDown = KeyCode.Space;
                break;
            case "drag 3" when numeric:
                Input.mouseButtonDown = 1;
                Input.axes["Mouse X"] = numbers[1];
                Input.axes["Mouse Y"] = numbers[2];
                PlayerLoop.RunFrame();
                Input.mouseButtonUp = 1;
                break;
            case "scroll 2" when numeric:
                Input.axes["Mouse ScrollWheel"] = numbers[1];
                break;
            case "slider 2" when numeric:
                Slider slider = Find<Slider>();
                if (slider != null && slider.interactable)
                {
                    slider.value = numbers[1];
                }
                break;
            case "wait 2" when numeric:
                for (int i = Mathf.RoundToInt(numbers[1] / Time.deltaTime); i > 1 && !PlayerLoop.quit; i--)
                {
                    PlayerLoop.RunFrame();
                }
                break;
            default:
                return false;
        }
        PlayerLoop.RunFrame();
        return true;
    }

    /// <summary>
    /// The first active object's component of type T, by the object's name where one is given.
    /// </summary>
    public static T Find<T>(string name = null)
    {
        return PlayerLoop.objects.Where(g => g.activeInHierarchy && (name == null || g.name == name))
            .Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// Clicks the button of that name where it is on the screen and interactable.
    /// </summary>
    private static void Click(string name)
    {
        Button button = Find<Button>(name);
        if (button != null && button.interactable)
        {
            button.onClick();
        }
        else
        {
            Console.WriteLine("no button " + name + " on the screen");
        }
    }

    /// <summary>
    /// Prints the active panels and labels, the hook point's angles, the hook's position, the
    /// camera's angles and the items in play.
    /// </summary>
    private static void Show()
    {
        GameObject[] shown = PlayerLoop.objects.Where(g => g.activeInHierarchy).ToArray();
        Console.WriteLine("panels: " + string.Join(", ", shown.Where(g => g.name.EndsWith("Panel")).Select(g => g.name)));
        Console.WriteLine("labels: " + string.Join(", ", shown.Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => t.gameObject.name + " " + t.text)));
        HookPoint hookPoint = Find<HookPoint>();
        if (hookPoint != null)
        {
            Console.WriteLine("hook point " + hookPoint.transform.eulerAngles + ", hook " + Find<Hook>().transform.position + ", camera " + Find<CameraCtrl>().transform.eulerAngles);
        }
        foreach (GameObject item in shown)
        {
            int? value = item.GetComponent<Gold>()?.value ?? item.GetComponent<Stone>()?.value ?? item.GetComponent<Diamond>()?.value ?? item.GetComponent<Pig>()?.value;
            if (value != null)
            {
                Console.WriteLine(item.tag + " " + value + " at " + item.transform.position);
            }
        }
    }

    /// <summary>
    /// Builds the scene of the build index: 0 the title, 1 and 3 the game, 2 the next-level screen.
    /// </summary>
    private static void Build(int index)
    {
        Console.WriteLine("scene " + index);
        Action[] buildList = { Title, Game, NextLevelScreen, Game };
        buildList[index]();
    }

    /// <summary>
    /// The title: the new-game button.
    /// </summary>
    private static void Title()
    {
        Button("newgame", null, Make("Title").AddComponent<StartGame>().StartNewGame);
    }

    /// <summary>
    /// The next-level screen.
    /// </summary>
    private static void NextLevelScreen()
    {
        Make("NextLevelPanel").AddComponent<NextLevelPanel>().enterNextLevelTime = 2;
    }

    /// <summary>
    /// The game: camera, sound, the swinging hook, the canvas with its labels, buttons and panels,
    /// the item prefabs and their spawn points on the field.
    /// </summary>
    private static void Game()
    {
        GameObject camera = Make("Main Camera", null, 0, 20, 0, "MainCamera");
        camera.transform.eulerAngles = new Vector3(86, 0, 0);
        CameraCtrl cameraCtrl = camera.AddComponent<CameraCtrl>();
        cameraCtrl.speedH = 2;
        cameraCtrl.speedV = 1;
        Make("Sound").AddComponent<SoundManager>().gameObject.AddComponent<AudioSource>();

        GameObject point = Make("HookPoint", null, 0, 10, 0);
        HookPoint swing = point.AddComponent<HookPoint>();
        swing.rotateSpeedZ = 1;
        swing.minRotationAngleZ = -45;
        swing.maxRotationAngleZ = 45;
        GameObject hookObject = Make("Hook", point.transform, 0, -1, 0, "Hook");
        Hook hook = hookObject.AddComponent<Hook>();
        hook.hookFallSpeed = 10;
        hook.hookFallBackSpeed = 15;
        hook.detectionRange = 13;
        hook.ropeConnectPoint = Make("RopeConnectPoint", point.transform).transform;
        hook.ropeCheckPoint = Make("RopeCheckPoint", hookObject.transform).transform;
        GameObject tip = Make("HookTip", hookObject.transform, 0, -0.5f, 0, "HookCheck");
        tip.AddComponent<Collider>().radius = 0.3f;
        hook.hookCheck = tip.AddComponent<HookCheck>();
        hook.hookCheck.anim = hookObject.AddComponent<Animator>();

        Transform ui = Make("Canvas", null, 0, 0, 0, "CanvasManager").transform;
        PanelManager panels = ui.gameObject.AddComponent<PanelManager>();
        panels.delayTime = 2;
        hook.minerImageAnim = Make("Miner", ui).AddComponent<Animator>();
        Text money = Make("Money", ui).AddComponent<Text>();
        money.gameObject.AddComponent<CurrentCoinNumber>().currentCoinText = money;
        Text goal = Make("Goal", ui).AddComponent<Text>();
        goal.gameObject.AddComponent<TargetCoinNumber>().targetCoinText = goal;
        Text level = Make("Level", ui).AddComponent<Text>();
        level.gameObject.AddComponent<LevelNumber>().currentLevelText = level;
        Text time = Make("Time", ui).AddComponent<Text>();
        TimeNumber countdown = time.gameObject.AddComponent<TimeNumber>();
        countdown.timeNumber = time;
        countdown.allTime = 60;
        panels.timeNumber = time.gameObject;
        Slider slider = Make("DegreeSlider", ui).AddComponent<Slider>();
        slider.minValue = -90;
        slider.maxValue = 90;
        DegreeSlider degree = slider.gameObject.AddComponent<DegreeSlider>();
        degree.degreeText = Make("Degree", slider.transform).AddComponent<Text>();
        degree.hookPointTrans = point.transform;
        degree.mouseWheelStep = 10;
        panels.degreeSlider = hook.slider = slider;
        panels.hookGoButton = Button("hook", ui, hook.HookGo);
        Button("resethook", ui, hook.ResetHookPos);
        Button("resetcam", ui, cameraCtrl.ResetCamPos);
        Button("quitlevel", ui, panels.QuitCurrentLevel);
        Button("back", ui, panels.BackToMainMenu);

        panels.startGamePanel = Make("StartPanel", ui);
        Button("start", panels.startGamePanel.transform, panels.StartGame);
        Button("help", panels.startGamePanel.transform, panels.PressShowCtrlPanel);
        Button("quit", panels.startGamePanel.transform, panels.QuitGame);
        panels.goNextLevelPanel = Make("NextLevelPanel", ui);
        Text nextGoal = Make("NextGoal", panels.goNextLevelPanel.transform).AddComponent<Text>();
        nextGoal.gameObject.AddComponent<NextLevelGoalText>().nextLevelGoalText = nextGoal;
        panels.goNextLevelPanel.SetActive(false);
        panels.notReachGoalPanel = Make("NotReachGoalPanel", ui);
        panels.notReachGoalPanel.SetActive(false);
        GameObject hint = Make("HintPanel", ui);
        ControlInfoPanel info = hint.AddComponent<ControlInfoPanel>();
        info.controlInfoPanel = panels.controlInfoPanel = hint;
        info.sanlianBt = panels.sanlianBt = Button("sanlian", hint.transform, info.PressSanlianButton);
        info.xiaciBt = panels.xiaciBt = Button("xiaci", hint.transform, info.PressXiaciButton);
        Button("closehelp", hint.transform, info.QuitCtrlPanel);
        info.showResultText = panels.showResultText = Make("Result", hint.transform).AddComponent<Text>();
        info.sanlianIMG = panels.sanlianIMG = Make("SanlianImage", hint.transform).AddComponent<Image>();
        info.sanlian1 = panels.sanlian1 = info.sanlianIMG.sprite = new Sprite { name = "sanlian1" };
        info.sanlian2 = panels.sanlian2 = new Sprite { name = "sanlian2" };
        hint.SetActive(false);

        panels.itemParent = Make("Items").transform;
        panels.golds = new[] { Prefab<Gold>("Gold", g => g.value = 300), Prefab<Gold>("Gold", g => g.value = 500) };
        panels.stones = new[] { Prefab<Stone>("Stone", s => s.value = 20) };
        panels.diamonds = new[] { Prefab<Diamond>("Diamond", d => d.value = 900), Prefab<Diamond>("Diamond", d => d.value = 1200) };
        panels.pigPrefabs = new[] { Prefab<Pig>("Pig", p => { p.value = 600; p.speed = 1; p.hookPoint = point.transform; }) };
        panels.genPosList1 = Points(-6, 2, -3, -4, 0, 5, 4, 1, 6, -3);
        panels.genPosList2 = Points(-5, -2, -2, 4, 1, -5, 3, 3, 7, 0);
        panels.genPosList3 = Points(-4, 5, -7, -1, 0, -2, 3, -6, 5, 4);
        panels.DimondPosList1 = Points(2, 6, -2, -7);
        panels.randomPigPosList = Points(-4, 0, 5, -1);
    }

    /// <summary>
    /// An object at a local position under the parent.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// A button bound to its handler.
    /// </summary>
    private static Button Button(string name, Transform parent, Action click)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    /// <summary>
    /// A prefab, kept out of the scene: a tagged item with a Collider and its script.
    /// </summary>
    private static GameObject Prefab<T>(string tag, Action<T> set) where T : MonoBehaviour, new()
    {
        GameObject prefab = Make(tag, null, 0, 0, 0, tag);
        prefab.AddComponent<Collider>().radius = 0.6f;
        set(prefab.AddComponent<T>());
        PlayerLoop.objects.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Spawn points on the field, from pairs of x and z.
    /// </summary>
    private static Transform[] Points(params float[] xz)
    {
        GameObject field = Make("Field");
        return Enumerable.Range(0, xz.Length / 2).Select(i => Make("SpawnPoint", field.transform, xz[2 * i], 0, xz[2 * i + 1]).transform).ToArray();
    }
}
