using System;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine with a save folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        // Numbers shown by the game are checked as the invariant culture writes them.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Directory.Delete(Host.PersistentDataPath, true);
        Host.Reset();
    }

    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>A body that triggers tell apart by its tag: a Rigidbody2D and a BoxCollider2D.</summary>
    protected static BoxCollider2D Body(string tag, float mass = 1f)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.AddComponent<Rigidbody2D>().mass = mass;
        return go.AddComponent<BoxCollider2D>();
    }

    protected static void Enter(Component zone, Component other)
    {
        zone.gameObject.SendMessage("OnTriggerEnter2D", other);
    }

    protected static void Exit(Component zone, Component other)
    {
        zone.gameObject.SendMessage("OnTriggerExit2D", other);
    }

    /// <summary>The example's build, with the menu run once so the saved progress is loaded, then the given scene.</summary>
    protected static void Open(int buildIndex)
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame();
        SceneManager.LoadScene(buildIndex);
        Host.Frame();
    }
}
