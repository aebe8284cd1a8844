// The start: does the host's part that Unity would do. It loads a scene, runs frames, takes the
// player's typed commands and prints what is on the screen after each one.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // KEY=VALUE after the scene: saved values, which Unity would have kept from earlier runs.
        foreach (string pref in args.Skip(1))
        {
            string[] kv = pref.Split('=', 2);
            int number;
            if (int.TryParse(kv[1], out number)) PlayerPrefs.SetInt(kv[0], number);
            else PlayerPrefs.SetString(kv[0], kv[1]);
        }
        Start(args.Length > 0 ? args[0] : null);
        Console.Write(Screen());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "") continue;
            try { Command(line); }
            catch (Exception e) { Console.WriteLine(e.Message); continue; }
            Console.Write(Screen());
        }
    }

    // Loads scene 0, or the scene named, and runs its first frame.
    public static void Start(string scene)
    {
        Scenes.Register();
        Host.LoadScene(scene == null ? (object)0 : scene);
        Host.Frame();
    }

    // Runs one typed command, then its frames.
    public static void Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (w[0])
        {
            case "click": Host.click = new Vector2(float.Parse(w[1]), float.Parse(w[2])); break;
            case "call":
                GameObject target = GameObject.Find(w[1]);
                if (target == null) throw new ArgumentException("no active object named " + w[1]);
                target.SendMessage(w[2], w.Length > 3 ? Argument(string.Join(" ", w.Skip(3))) : null);
                break;
            case "key": Host.pressed.Add(Key(w[1])); break;
            case "hold": Host.held.Add(Key(w[1])); break;
            case "release": Host.held.Remove(Key(w[1])); break;
            case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0f, 0f); break;
            case "wait": frames = int.Parse(w[1]); break;
            default: throw new ArgumentException("commands: click X Y, call OBJECT METHOD [ARG], key KEY, hold KEY, release KEY, tilt X, wait N, quit");
        }
        int loads = 0;
        for (int i = 0; i < frames && !Host.quit; i++)
        {
            loads = Host.loads;
            Host.Frame();
        }
        // A scene loaded at the end of the last frame shows once it has run a frame.
        if (Host.loads != loads && !Host.quit) Host.Frame();
    }

    static object Argument(string text)
    {
        int number;
        if (int.TryParse(text, out number)) return number;
        if (text == "true" || text == "false") return text == "true";
        return text;
    }

    static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    // The scene's name, the active uGUI elements under the Canvas, what is seen in the world
    // (bodies, rendered objects, lights, cameras), the OnGUI controls drawn and a paused sound.
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Host.sceneName + " ==\n");
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
            foreach (Transform child in canvas.transform) Element(child, "", screen);
        foreach (GameObject g in Host.Live())
        {
            Renderer look = g.GetComponent<Renderer>();
            Light light = g.GetComponent<Light>();
            Camera camera = g.GetComponent<Camera>();
            if (look == null && light == null && camera == null && g.GetComponent<Rigidbody>() == null) continue;
            screen.AppendFormat("{0} at {1}", g.name, g.transform.position);
            string turned = g.transform.eulerAngles.ToString().Replace("-0.0", "0.0").Replace("360.0", "0.0");
            if (turned != "(0.0, 0.0, 0.0)") screen.Append(" turned " + turned);
            if (look != null && look.material != null) screen.Append(" [" + look.material + "]");
            if (light != null) screen.AppendFormat(" light {0:0.00}", light.intensity);
            if (camera != null) screen.Append(" (camera)");
            screen.Append('\n');
        }
        foreach (Host.Control c in Host.drawn)
            screen.AppendFormat("{0} at {1:0},{2:0} {3:0}x{4:0}: {5}\n", c.kind, c.rect.x, c.rect.y, c.rect.width, c.rect.height,
                string.IsNullOrEmpty(c.text) ? "[" + c.style + "]" : "\"" + c.text + "\"");
        if (AudioListener.pause) screen.Append("sound paused\n");
        return screen.ToString();
    }

    static void Element(Transform t, string indent, StringBuilder screen)
    {
        if (!t.gameObject.activeSelf) return;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Button button = t.GetComponent<Button>();
        screen.Append(indent + t.name);
        if (button != null) screen.Append(button.interactable ? " (button)" : " (button, locked)");
        if (image != null && image.sprite != null) screen.Append(" [" + image.sprite + "]");
        if (text != null) screen.Append(": \"" + text.text + "\"");
        // A moved element, such as a minimap marker.
        if (t.localPosition != Vector3.zero) screen.Append(" at " + t.position);
        screen.Append('\n');
        foreach (Transform child in t) Element(child, indent + "  ", screen);
    }
}
