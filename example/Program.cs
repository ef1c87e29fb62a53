// The program's start: does the engine's part. It fills the build's scene list, keeps PlayerPrefs
// in a plain text file (the first argument, else prefs.txt), loads the splash scene and takes the
// player's taps as typed commands: <Method> [n], back, wait <seconds>, hit <object>, show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const BindingFlags Button = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "prefs.txt");
        Scenes.Register();
        PlayerLoop.LoadScene(0);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            switch (word[0])
            {
                case "back": PlayerLoop.Press(KeyCode.Escape); break;
                case "wait": PlayerLoop.Run(double.Parse(word[1], CultureInfo.InvariantCulture)); break;
                case "hit": Hit(word[1]); break;
                case "show": Show(); break;
                default: Tap(word); break;
            }
        }
    }

    // A tap on a button: the loaded scene's script that has the method gets the call.
    static void Tap(string[] word)
    {
        MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(word[0], Button) != null);
        if (target == null)
        {
            Console.WriteLine("No button " + word[0]);
            return;
        }
        PlayerLoop.Call(target, word[0], word.Skip(1).Select(n => (object)int.Parse(n)).ToArray());
        PlayerLoop.Frame();
    }

    static void Hit(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            Console.WriteLine("No object " + name);
            return;
        }
        PlayerLoop.Touch(obj);
        PlayerLoop.Frame();
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + PlayerLoop.sceneName);
        Console.WriteLine("Active: " + string.Join(", ", PlayerLoop.Active().Select(o => o.name)));
        foreach (Text text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
    }
}
