using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the start does: a fresh device loads the example's menu. The helpers play
/// the device (taps, holds, Button clicks) and let the frames run.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Open("en_US.UTF-8");
    }

    protected static void Open(string language, RuntimePlatform platform = RuntimePlatform.Android)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Environment.SetEnvironmentVariable("LANG", language);
        Engine.Reset();
        Application.platform = platform;
        Achievements.ACHIEVEMENT_MONEYMAKER_UNLOCKED = false;
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    // The start, from a fresh device, playing these commands: what it prints.
    protected static string Start(params string[] commands)
    {
        Engine.Reset();
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        return Printed(Program.Main);
    }

    protected static string Printed(Action action)
    {
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
        }
        return printed.ToString();
    }

    protected static GameManager StartGame()
    {
        Click("PlayButton");
        Click("GoButton");
        return Find<GameManager>();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    protected static int Count<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Length;
    }

    protected static void Click(string button)
    {
        ButtonNamed(button).Click();
        Engine.Frame();
    }

    protected static void Hold(float x, float y, float seconds)
    {
        Input.PressMouse(new Vector2(x, y));
        Engine.Run(seconds);
        Input.ReleaseMouse();
        Engine.Frame();
    }

    protected static void Tap(float x, float y)
    {
        Hold(x, y, Engine.frameTime);
    }

    // The text on screen under that name, or null where none shows.
    protected static string Shown(string name)
    {
        Text text = Array.Find(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.gameObject.name == name);
        return text != null && text.enabled ? text.text : null;
    }

    protected static bool Enabled(string button)
    {
        return ButtonNamed(button).enabled;
    }

    private static Button ButtonNamed(string name)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.gameObject.name == name);
    }

    // Degrees of a vector pointing right, and the length of a vector, worked out apart from the game.
    protected static float Angle(Vector2 vector)
    {
        return (float)(Math.Atan2(vector.y, vector.x) * 180 / Math.PI);
    }

    protected static float Length(Vector2 vector)
    {
        return (float)Math.Sqrt(vector.x * vector.x + vector.y * vector.y);
    }

    // Runs frame by frame until the condition holds; false when it does not within the time.
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (float time = 0; time < seconds; time += Engine.frameTime)
        {
            if (condition())
            {
                return true;
            }
            Engine.Frame();
        }
        return condition();
    }
}
