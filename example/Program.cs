using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the scripts: seeds the saved state from key=value arguments, builds the
/// named scene, then takes one command a line from standard input until it ends:
/// "Object Method [arg ...]" (a click or a contact), "wait seconds" (runs frames) and "show".
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Seed(args.Skip(1));
        Scenes.VideoWatched = args.Contains("--video-watched");
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene " + scene.name + " loaded");
        Scenes.Register();
        Scenes.Open(args.Length > 0 ? args[0] : "ModeSelection");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        }
    }

    /// <summary>Saves each key=value as the Home and level-selection scenes would leave it: an int
    /// for a whole number, a float with a decimal point, else a string.</summary>
    public static void Seed(IEnumerable<string> pairs)
    {
        foreach (var pair in pairs.Where(a => a.Contains('=')).Select(a => a.Split('=', 2)))
        {
            if (int.TryParse(pair[1], out var whole)) PlayerPrefs.SetInt(pair[0], whole);
            else if (pair[1].Contains('.') && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var real)) PlayerPrefs.SetFloat(pair[0], real);
            else PlayerPrefs.SetString(pair[0], pair[1]);
        }
    }

    /// <summary>Runs one command; a click or contact is followed by the rest of its frame.</summary>
    public static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait") Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "show") Show();
        else
        {
            Send(Find(words[0]), words[1], words.Skip(2).ToArray());
            Host.Frame();
        }
    }

    /// <summary>Sends the method by SendMessage, each word turned into the type of the parameter
    /// it stands for; a method of two parameters is called as a script of the scene would.</summary>
    static void Send(GameObject target, string method, string[] words)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var (script, found) = target.GetComponents<MonoBehaviour>().Select(m => (m, m.GetType().GetMethod(method, all))).FirstOrDefault(f => f.Item2 != null);
        var parameters = found?.GetParameters() ?? new ParameterInfo[0];
        var values = parameters.Zip(words, (p, word) => Value(p.ParameterType, word)).ToArray();
        if (values.Length > 1) found.Invoke(script, values);
        else target.SendMessage(method, values.FirstOrDefault());
    }

    static object Value(Type type, string word)
    {
        if (type == typeof(int)) return int.Parse(word);
        if (type == typeof(float)) return float.Parse(word, CultureInfo.InvariantCulture);
        if (type == typeof(bool)) return bool.Parse(word);
        var other = Find(word);
        if (type == typeof(GameObject)) return other;
        if (type == typeof(Collision)) return new Collision { gameObject = other };
        return other.GetComponent(type) ?? throw new ArgumentException(word + " has no " + type.Name);
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object " + name);

    /// <summary>Prints the scene and its active objects, indented under their parents, with
    /// their text.</summary>
    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        void Print(Transform t, string indent)
        {
            if (!t.gameObject.activeSelf) return;
            var text = t.GetComponent<Text>();
            Console.WriteLine(indent + t.name + (text ? ": " + text.text : ""));
            for (var i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
        }
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(root.transform, "  ");
    }
}
