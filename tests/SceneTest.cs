/*
 * Base for the scene tests: its static constructor registers the scenes once, Open resets the
 * shared state and opens a scene, Do runs commands, and the lookups search the active scene by
 * object name. Because all of this state is static, tests must run one at a time, which the
 * assembly attribute enforces.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the example's scenes from empty PlayerPrefs and types commands as a user would.</summary>
public abstract class SceneTest
{
    static SceneTest() => Scenes.Register();

    protected static void Open(string scene, params string[] prefs)
    {
        Scenes.Open("None");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // Seeding comes after the clear and before the scene opens, so the scene's scripts start
        // from only what the test passed.
        Program.Seed(prefs);
        Scenes.Open(scene);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    /// <summary>The scene's object of that name, active or not.</summary>
    protected static GameObject Obj(string name)
    {
        // Searches depth-first in hierarchy order, inactive objects included, and gives null when
        // no object has that name; Shown, Get and Text then throw on null.
        GameObject Search(Transform t) => t.name == name ? t.gameObject
            : Enumerable.Range(0, t.childCount).Select(i => Search(t.GetChild(i))).FirstOrDefault(g => g != null);
        return SceneManager.GetActiveScene().GetRootGameObjects().Select(g => Search(g.transform)).FirstOrDefault(g => g != null);
    }

    protected static bool Shown(string name) => Obj(name).activeInHierarchy;
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    protected static string Scene => SceneManager.GetActiveScene().name;
}
