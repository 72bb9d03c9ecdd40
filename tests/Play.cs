using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through host/'s commands from a clean state, and reads what the game shows.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        ETCInput.Clear();
        MiliPay.Instance.paid = false;
        UnityEngine.Random.InitState(7);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    // Runs the commands and gives what the game logged meanwhile.
    protected string Run(params string[] commands)
    {
        int mark = log.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Host.Run(command);
        }
        return log.ToString().Substring(mark);
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static GameObject Obj(string name)
    {
        return Engine.Objects.First(g => g.name == name);
    }

    protected static string TextOf(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    protected static float Fill(string name)
    {
        return Obj(name).GetComponent<Image>().fillAmount;
    }

    protected static float Scale(string name)
    {
        return Obj(name).transform.localScale.x;
    }

    protected static T Script<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // Runs frames one by one until the scene is the one named, at most limit frames.
    protected static void FramesUntil(string scene, int limit = 1000)
    {
        for (int i = 0; i < limit && Scene != scene; i++)
        {
            Host.Run("frames 1");
        }
        Assert.Equal(scene, Scene);
    }

    // Free mode from the menu: the mode button, then the loading screen.
    protected void StartFreeMode()
    {
        Host.Start("Menu");
        Run("frames 1", "click freeModeBt");
        FramesUntil("GameScene");
        Run("frames 2");
    }

    // Touches the first live animal of that name and attacks it, one attack a second.
    protected void Attack(string animal, int attacks)
    {
        Run("touch " + animal);
        for (int i = 0; i < attacks; i++)
        {
            Run("hold atkButton", "frames 1", "release atkButton", "frames 55");
        }
    }
}
