// The start: does the engine's part for the first scene (built as the editor would have), runs its
// frames and answers the typed lines of the README. The tests boot the game through this class too.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public class GameHost
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Builds the first scene: the UI root with its camera, UIManager, ComFunction, UITipsShow, musicManager and SDKLinkUI.
    /// </summary>
    public void Boot()
    {
        Host.Reset();
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();

        GameObject tips = new GameObject("UITipsShow");
        tips.SetActive(false);
        tips.transform.parent = root.transform;
        UITipsShow tipsShow = tips.AddComponent<UITipsShow>();
        tipsShow.AlertTipPanel = tips;
        tipsShow.AlertTip = Resources.Load<GameObject>("tempprefab/AlertTip");
        tips.SetActive(true);

        GameObject music = new GameObject("musicManager");
        music.SetActive(false);
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioSource>();
        musicManager musics = music.AddComponent<musicManager>();
        musics.RolesChose = new AudioClip[8];
        for (int i = 0; i < musics.RolesChose.Length; i++)
        {
            musics.RolesChose[i] = Resources.Load<AudioClip>("sound/role" + (i + 1));
        }
        musics.Btnclick = Resources.Load<AudioClip>("sound/btnclick");
        musics.bossWarning = Resources.Load<AudioClip>("sound/bossWarning");
        musics.bossBG = Resources.Load<AudioClip>("sound/bossBG");
        music.SetActive(true);

        new GameObject("SDKLinkUI").AddComponent<SDKLinkUI>();

        GameObject manager = new GameObject("UIManager");
        manager.SetActive(false);
        manager.AddComponent<ComFunction>();
        UIManager ui = manager.AddComponent<UIManager>();
        ui.UIRoot = root.transform;
        ui.IsAllowLog = true;
        ui.IsAllowLogError = true;
        ui.IsAllowLogWarning = true;
        manager.SetActive(true);
        Host.RunFrame(FrameTime);
    }

    /// <summary>
    /// Runs one typed line, then a frame; returns false on quit.
    /// </summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                if (UIManager.instance.ShowPanel(words[1]) == null)
                {
                    Console.WriteLine("missing panel: " + words[1]);
                }
                break;
            case "click":
                GameObject target = Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("no object: " + words[1]);
                    break;
                }
                target.SendMessage(words[2]);
                break;
            case "send":
                GameObject receiver = GameObject.Find(words[1]);
                if (receiver == null)
                {
                    Console.WriteLine("no object: " + words[1]);
                    break;
                }
                string[] send = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                receiver.SendMessage(words[2], send.Length > 3 ? send[3] : "", SendMessageOptions.RequireReceiver);
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("unknown: " + line);
                return true;
        }
        Host.RunFrame(FrameTime);
        return true;
    }

    /// <summary>
    /// Runs frames for that much time, counted in frames so that a paused game (timeScale 0) goes on.
    /// </summary>
    public void Wait(float seconds)
    {
        for (float time = 0; time < seconds; time += FrameTime)
        {
            Host.RunFrame(FrameTime);
        }
    }

    /// <summary>
    /// A panel name, or panel/child/... inside it.
    /// </summary>
    public GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject panel = UIManager.instance.GetPanel(parts[0]);
        if (panel == null || parts.Length == 1)
        {
            return panel;
        }
        Transform child = panel.transform.Find(parts[1]);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// The active panels with the text of their active labels and their sprite names, as the screen shows them.
    /// </summary>
    public string Screen()
    {
        StringBuilder text = new StringBuilder();
        foreach (Transform panel in UIManager.instance.UIRoot)
        {
            if (!panel.gameObject.activeSelf || panel.GetComponent<Camera>() != null || (panel.GetComponent<UITipsShow>() != null && panel.childCount == 0))
            {
                continue;
            }
            text.Append('[').Append(panel.name.Replace("(Clone)", "")).Append(']');
            foreach (UIWidget widget in panel.GetComponentsInChildren<UIWidget>())
            {
                if (widget is UILabel && !string.IsNullOrEmpty(((UILabel)widget).text))
                {
                    text.Append(" \"").Append(((UILabel)widget).text).Append('"');
                }
                else if (widget is UISprite && !string.IsNullOrEmpty(((UISprite)widget).spriteName))
                {
                    text.Append(" <").Append(((UISprite)widget).spriteName).Append('>');
                }
            }
            text.AppendLine();
        }
        return text.ToString();
    }
}
