using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh save and builds its scenes through the start's scene code.
public abstract class Game : IDisposable
{
    readonly NetworkReachability network = Application.internetReachability;

    protected Game()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Time.timeScale = 1;
        PlayerController.IsSwordCheck = false;
    }

    public void Dispose()
    {
        Application.internetReachability = network;
    }

    // Loads a scene and runs its first frame, where Start runs.
    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.RunFrame();
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.RunFrame();
        }
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.Find(o => o.name == name);
    }

    protected static bool On(string name)
    {
        return Find(name).activeSelf;
    }

    protected static T Get<T>() where T : class
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    protected static PlayerController Player
    {
        get { return Get<PlayerController>(); }
    }

    protected static int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    // The player's collider walking into or out of a trigger.
    protected static void Enter(string trigger, string message = "OnTriggerEnter")
    {
        Find(trigger).SendMessage(message, GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>());
    }
}
