// The start: plays the Unity player's part for the game's scripts. It registers the scenes and
// prefabs that a Unity project would hold (Scenes.cs, Prefabs.cs), loads the boot scene, and reads
// typed commands on standard input in place of touches and the screen:
//   frames N                 run N frames
//   send PATH METHOD [ARG]   GameObject.SendMessage on the object at PATH, as a wired NGUI button does
//   type PATH TEXT           types TEXT into the input field (UIInput) at PATH
//   key NAME                 a key press (a KeyCode name, e.g. Escape)
//   show [PATH]              the active objects under PATH with their label and input texts and sprite names
//   quit                     leave (also at the end of input)
// In a PATH, "NAME#N" is the Nth active child of that name (show prints same-named rows so). After
// each command, the calls on the Android activity and the URLs opened since the last go to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Host.LoadScene(Scenes.Boot);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            bool goOn = Run(line, Console.Out);
            ReportOutside(Console.Error);
            if (!goOn)
                break;
        }
        return 0;
    }

    static int callsShown, urlsShown;

    /// <summary>What the game asked of the outside since the last report: activity calls and opened URLs, a line each.</summary>
    static void ReportOutside(TextWriter output)
    {
        for (; callsShown < AndroidActivity.Calls.Count; callsShown++)
            output.WriteLine("android: " + AndroidActivity.Calls[callsShown]);
        for (; urlsShown < Host.OpenedUrls.Count; urlsShown++)
            output.WriteLine("url: " + Host.OpenedUrls[urlsShown]);
    }

    /// <summary>Runs one typed command; false when the player should stop.</summary>
    public static bool Run(string line, TextWriter output)
    {
        List<string> words = Split(line);
        if (words.Count == 0 || words[0].StartsWith("#"))
            return true;
        switch (words[0])
        {
            case "frames":
                Host.Frames(words.Count > 1 ? int.Parse(words[1]) : 1);
                break;
            case "send":
                GameObject target = words.Count > 2 ? Find(words[1]) : null;
                if (target == null)
                    output.WriteLine("no active object " + (words.Count > 1 ? words[1] : ""));
                else if (words.Count > 3)
                    target.SendMessage(words[2], Argument(words[3]));
                else if (!SendWithDefaults(target, words[2]))
                    target.SendMessage(words[2]);
                break;
            case "type":
                GameObject field = words.Count > 2 ? Find(words[1]) : null;
                UIInput input = field == null ? null : field.GetComponent<UIInput>();
                if (input == null)
                    output.WriteLine("no input field " + (words.Count > 1 ? words[1] : ""));
                else
                    input.value = words[2];
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "show":
                Show(words.Count > 1 ? words[1] : null, output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    // An argument as the wired method takes it: an object path, a number, a switch or a text.
    static object Argument(string word)
    {
        int number;
        if (word.StartsWith("/"))
            return Find(word);
        if (int.TryParse(word, out number))
            return number;
        if (word == "true" || word == "false")
            return word == "true";
        return word;
    }

    /// <summary>
    /// A wired NGUI button calls a method whose parameters all have defaults with those defaults;
    /// SendMessage takes only methods of none or one. False when the object has no such method.
    /// </summary>
    static bool SendWithDefaults(GameObject target, string method)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(c => c.Name == method && c.GetParameters().Length > 0 && c.GetParameters().All(p => p.IsOptional));
            if (m == null)
                continue;
            Host.Call(script, m, m.GetParameters().Select(p => p.DefaultValue).ToArray());
            return true;
        }
        return false;
    }

    /// <summary>The active object at path, where a part "NAME#N" is the Nth active child of that name.</summary>
    static GameObject Find(string path)
    {
        int mark = path.IndexOf('#');
        if (mark < 0)
            return GameObject.Find(path);
        int cut = path.LastIndexOf('/', mark);
        GameObject parent = cut > 0 ? GameObject.Find(path.Substring(0, cut)) : null;
        Transform node = parent == null ? null : parent.transform;
        foreach (string part in path.Substring(cut + 1).Split('/'))
        {
            string[] pieces = part.Split('#');
            int n = pieces.Length > 1 ? int.Parse(pieces[1]) : 1;
            node = node == null ? null : ActiveChildren(node).Where(c => c.name == pieces[0]).Skip(n - 1).FirstOrDefault();
        }
        return node == null ? null : node.gameObject;
    }

    static IEnumerable<Transform> ActiveChildren(Transform node)
    {
        return Enumerable.Range(0, node.childCount).Select(node.GetChild).Where(c => c.gameObject.activeSelf);
    }

    /// <summary>Prints the active objects under path (all roots when null), one a line, indented.</summary>
    static void Show(string path, TextWriter output)
    {
        if (path != null)
        {
            GameObject root = Find(path);
            if (root == null)
                output.WriteLine("no active object " + path);
            else
                Show(root.transform, root.name, 0, output);
            return;
        }
        foreach (GameObject root in Host.SceneRoots())
        {
            if (root != null && root.activeSelf)
                Show(root.transform, root.name, 0, output);
        }
    }

    static void Show(Transform node, string shownName, int depth, TextWriter output)
    {
        StringBuilder text = new StringBuilder(new string(' ', depth * 2)).Append(shownName);
        UILabel label = node.GetComponent<UILabel>();
        UIInput input = node.GetComponent<UIInput>();
        string shown = label != null ? label.text : input != null ? input.value : null;
        if (!string.IsNullOrEmpty(shown))
            text.Append(" \"").Append(shown).Append('"');
        UISprite sprite = node.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            text.Append(" [").Append(sprite.spriteName).Append(']');
        output.WriteLine(text);
        List<Transform> children = ActiveChildren(node).ToList();
        foreach (Transform child in children)
        {
            // Rows of one name are told apart as NAME#N, the form a path takes.
            List<Transform> same = children.FindAll(c => c.name == child.name);
            Show(child, same.Count > 1 ? child.name + "#" + (same.IndexOf(child) + 1) : child.name, depth + 1, output);
        }
    }

    // Words split on blanks; double quotes keep a path with blanks ("/UI Root/InitPanel") whole.
    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char c in line.Trim())
        {
            if (c == '"')
            {
                quoted = !quoted;
                word = word ?? new StringBuilder();
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (word != null)
                    words.Add(word.ToString());
                word = null;
            }
            else
            {
                (word = word ?? new StringBuilder()).Append(c);
            }
        }
        if (word != null)
            words.Add(word.ToString());
        return words;
    }
}
