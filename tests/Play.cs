using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that the start program registers, through its typed commands.</summary>
public abstract class Play
{
    protected static Game game => Object.FindObjectOfType<Game>();
    protected static GameObject player => GameObject.Find("Player");

    protected static void Load(string scene)
    {
        Host.Register();
        Engine.keys.Clear();
        Engine.quit = false;
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    protected static float Fill(GameObject owner) => Field<Image>(owner.GetComponent<Health>(), "healthBar").fillAmount;

    /// <summary>A clone of the first wave's melee (0) or ranged (1) enemy prefab.</summary>
    protected static GameObject Spawn(int kind, float x, float y) =>
        Object.Instantiate(game.waves[0].sortOfEnemies[kind], new Vector3(x, y), Quaternion.identity);

    /// <summary>Finds an inactive object too, as the inspector would.</summary>
    protected static GameObject Inactive(string name) => Engine.scene.First(g => g.name == name);

    protected static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;
}
