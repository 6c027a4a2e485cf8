using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does what the Unity player does: loads the menu, then plays the device from standard input, one
/// command a line, and after each command prints what is on screen, until the player quits.
///   click NAME          clicks the Button of that name
///   tap X Y             touches the screen at X, Y for one frame
///   hold X Y SECONDS    keeps touching X, Y while the frames run
///   wait SECONDS        lets the frames run
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("commands: click NAME | tap X Y | hold X Y SECONDS | wait SECONDS");
            }
            if (Engine.quit)
            {
                break;
            }
            Print();
        }
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Button button = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.gameObject.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1] + " on screen");
                }
                else
                {
                    button.Click();
                    Engine.Frame();
                }
                break;
            case "tap":
            case "hold":
                Input.PressMouse(new Vector2(Number(words[1]), Number(words[2])));
                Engine.Run(words[0] == "tap" ? Engine.frameTime : Number(words[3]));
                Input.ReleaseMouse();
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            default:
                throw new FormatException();
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // The texts and buttons on screen, where the robots are, the other sprites, and the ads.
    private static void Print()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.enabled && text.text != "")
            {
                Console.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
            }
        }
        string buttons = "";
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            buttons += button.enabled ? " " + button.gameObject.name : "";
        }
        Console.WriteLine("  buttons:" + buttons);
        string robots = "";
        foreach (Killable robot in UnityEngine.Object.FindObjectsOfType<Killable>())
        {
            Vector3 position = robot.transform.position;
            robots += " " + robot.gameObject.name.Replace("(Clone)", "") + " (" + (int)position.x + ", " + (int)position.y + ")";
        }
        Console.WriteLine("  robots:" + robots);
        string sprites = "";
        foreach (IGrouping<string, SpriteRenderer> group in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()
            .Where(s => s.GetComponent<Killable>() == null).GroupBy(s => s.gameObject.name.Replace("(Clone)", "")))
        {
            sprites += " " + group.Key + (group.Count() > 1 ? " x" + group.Count() : "");
        }
        Console.WriteLine("  sprites:" + sprites);
        AdManager ads = AdManager.i;
        Console.WriteLine("  ads: " + string.Join(", ", new[] { Showing(ads.homeBannerView, "home banner"), Showing(ads.gameBannerView, "game banner"), Showing(ads.beforeGameInterstitial, "interstitial") }.Where(ad => ad != null)));
    }

    private static string Showing(Ad ad, string name)
    {
        return ad != null && ad.Shown ? name : null;
    }
}
