// 启动程序：做 Unity 的那部分工作——搭建脚本查找的场景对象，加上 Client，按键入的命令运行帧。
// 命令：wait N（N 帧，每帧 1/30 秒）、down KEY、up KEY、press KEY、show、quit。
using System;
using System.IO;
using UnityEngine;

public static class GameHost
{
    /// <summary>
    /// One frame is 1/30 s, so "wait 30" advances about one second of game time.
    /// </summary>
    public const float FRAME = 1f / 30;

    /// <summary>
    /// 搭建场景：Scene Root、Cameras、UI Root、音源、GameSystem，最后是 Client
    /// </summary>
    public static void BuildScene()
    {
        // Show later looks up "UI Root", "UI Root/Camera" and "GameSystem/targetHand" by these
        // exact names and paths, so renaming or reparenting them breaks it.
        GameObject root = new GameObject("Scene Root");
        new GameObject("Directional light").AddComponent<Light>().transform.parent = root.transform;
        GameObject cameras = new GameObject("Cameras");
        new GameObject("Main Camera").AddComponent<Camera>().transform.parent = cameras.transform;

        GameObject ui = new GameObject("UI Root");
        ui.AddComponent<UIRoot>().activeHeight = 720;
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        camera.AddComponent<AudioSource>();
        camera.transform.parent = ui.transform;
        new GameObject("Anchor").transform.parent = ui.transform;

        new GameObject("bgSource").AddComponent<AudioSource>();
        new GameObject("sceneSource").AddComponent<AudioSource>();

        GameObject system = new GameObject("GameSystem");
        new GameObject("targetHand").AddComponent<TweenScale>().transform.parent = system.transform;
        system.transform.position = new Vector3(0, 0, -1);
        system.AddComponent<KBDController>();
        system.AddComponent<UICommunicator>();
        system.AddComponent<SDKManager>();
        system.AddComponent<RunSdk>();

        // 设备应答：SDK 没有自己的退出对话框，开启支付弹窗
        AndroidJavaObject.m_Answers.Clear();
        // Clear drops answers left from an earlier BuildScene, and any device getter not named
        // here throws when called.
        AndroidJavaObject.m_Answers["ExitGame"] = 0;
        AndroidJavaObject.m_Answers["GetPopupOrder"] = 1;

        new GameObject("Client").AddComponent<Client>();
    }

    public static void Main()
    {
        BuildScene();
        // One frame runs before the first command, so even an initial "show" sees the scene after
        // its first update.
        Engine.Step(FRAME);
        string line;
        // The loop ends at end of input, on "quit", or once the game calls Application.Quit, which
        // sets isQuit.
        while (!Application.isQuit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so "wait   5" works and blank lines are skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "wait":
                    // The wait stops early if the game quits partway through.
                    for (int i = 0; i < int.Parse(words[1]) && !Application.isQuit; i++) Engine.Step(FRAME);
                    break;
                case "down":
                    // Key names are KeyCode member names, matched case-sensitively, for example
                    // "down LeftArrow".
                    Engine.KeyDown(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "up":
                    Engine.KeyUp(Enum.Parse<KeyCode>(words[1]));
                    break;
                // The key is held for one frame and another frame runs after release, so both the
                // press and the release are handled before the next command.
                case "press":
                    Engine.KeyDown(Enum.Parse<KeyCode>(words[1]));
                    Engine.Step(FRAME);
                    Engine.KeyUp(Enum.Parse<KeyCode>(words[1]));
                    Engine.Step(FRAME);
                    break;
                case "show":
                    Show(Console.Out);
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: wait N, down KEY, up KEY, press KEY, show, quit; keys: " + string.Join(" ", Enum.GetNames<KeyCode>()));
                    break;
            }
        }
        // Only a quit requested by the game prints this, because the "quit" command returns before
        // reaching it.
        if (Application.isQuit) Console.WriteLine("Application.Quit");
    }

    /// <summary>
    /// 打印 UI Root 下每个显示的对象（文字、填充、按钮的屏幕位置）和手的位置
    /// </summary>
    public static void Show(TextWriter output)
    {
        Print(GameObject.Find("UI Root").transform, 0, output);
        Transform hand = GameObject.Find("GameSystem").transform.Find("targetHand");
        output.WriteLine(hand.gameObject.activeSelf ? "hand at " + Screen(hand) : "hand hidden");
    }

    static void Print(Transform t, int depth, TextWriter output)
    {
        // An inactive object hides its whole subtree, since the recursion stops here.
        if (!t.gameObject.activeSelf) return;
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        // Each level adds two spaces. Text appears only when non-empty, fill appears with two
        // decimals, and a screen position appears only for objects with a BoxCollider.
        output.WriteLine(new string(' ', depth * 2) + t.name
            + (label != null && label.text != "" ? " \"" + label.text + "\"" : "")
            + (sprite != null ? string.Format(" fill={0:F2}", sprite.fillAmount) : "")
            + (t.GetComponent<BoxCollider>() != null ? " at " + Screen(t) : ""));
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, output);
    }

    static string Screen(Transform t)
    {
        // The UI camera is used, not the main camera, and F0 rounds to whole pixels: (640.4,
        // 360.6) prints as (640, 361).
        Vector3 p = GameObject.Find("UI Root/Camera").GetComponent<Camera>().WorldToScreenPoint(t.position);
        return string.Format("({0:F0}, {1:F0})", p.x, p.y);
    }
}
