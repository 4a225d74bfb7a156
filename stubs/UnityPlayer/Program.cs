// The start: plays the Unity player's part for the game's scripts. It registers the scenes and
// prefabs that a Unity project would hold (Scenes.cs, Prefabs.cs), loads the boot scene, and reads
// typed commands on standard input in place of touches and the screen:
//   frames N                 run N frames
//   send PATH METHOD [ARG]   GameObject.SendMessage on the object at PATH, as a wired NGUI button does
//   key NAME                 a key press (a KeyCode name, e.g. Escape)
//   show [PATH]              the active objects under PATH with their label texts and sprite names
//   quit                     leave (also at the end of input)
using System;
using System.Collections.Generic;
using System.IO;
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
            if (!Run(line, Console.Out))
                break;
        }
        return 0;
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
                GameObject target = words.Count > 2 ? GameObject.Find(words[1]) : null;
                if (target == null)
                    output.WriteLine("no active object " + (words.Count > 1 ? words[1] : ""));
                else if (words.Count > 3)
                    target.SendMessage(words[2], Argument(words[3]));
                else
                    target.SendMessage(words[2]);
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
            return GameObject.Find(word);
        if (int.TryParse(word, out number))
            return number;
        if (word == "true" || word == "false")
            return word == "true";
        return word;
    }

    /// <summary>Prints the active objects under path (all roots when null), one a line, indented.</summary>
    static void Show(string path, TextWriter output)
    {
        if (path != null)
        {
            GameObject root = GameObject.Find(path);
            if (root == null)
                output.WriteLine("no active object " + path);
            else
                Show(root.transform, 0, output);
            return;
        }
        foreach (GameObject root in Host.SceneRoots())
        {
            if (root != null && root.activeSelf)
                Show(root.transform, 0, output);
        }
    }

    static void Show(Transform node, int depth, TextWriter output)
    {
        StringBuilder text = new StringBuilder(new string(' ', depth * 2)).Append(node.name);
        UILabel label = node.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            text.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = node.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            text.Append(" [").Append(sprite.spriteName).Append(']');
        output.WriteLine(text);
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (child.gameObject.activeSelf)
                Show(child, depth + 1, output);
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
