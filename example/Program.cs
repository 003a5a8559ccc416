// The example: plays Unity's part for LevelManager. It builds the scene with blank placeholder
// art, opens the chooser for the parent level, calls Start, then runs frames for the commands read
// from standard input, one a line, and prints the lines of the last frame of each.
//
//   dotnet run --project example -- [WIDTHxHEIGHT] [PARENT] [KEY=VALUE ...]
//
// Commands: frame [N] | key NAME | click X Y | touch began X | touch ended X
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

var manager = Scene.Open(args);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Console.WriteLine("== " + line);
    switch (words[0])
    {
        case "frame":
            for (var i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--)
            {
                Scene.Frame(manager);
            }
            break;
        case "key":
            Scene.Key(manager, Enum.Parse<KeyCode>(words[1]));
            break;
        case "click":
            Scene.Click(manager, float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            break;
        case "touch":
            Scene.Touch(manager, Enum.Parse<TouchPhase>(words[1], true), float.Parse(words[2], CultureInfo.InvariantCulture));
            break;
        default:
            Console.WriteLine("unknown command");
            continue;
    }
    Print();
}

Console.WriteLine("== end");
foreach (var pref in PlayerPrefs.store)
{
    Console.WriteLine(pref.Key + "=" + pref.Value);
}
Console.WriteLine("loadedLevelName: " + Application.loadedLevelName);
Console.WriteLine("targetSceneName: " + LoadingController.targetSceneName);
Console.WriteLine("paramInt: " + LoadingController.paramInt);
Console.WriteLine("currentLevel: " + LoadingController.gameStatus.currentLevel);

static void Print()
{
    foreach (var drawn in Host.lines)
    {
        Console.WriteLine(drawn);
    }
}

/// <summary>
/// The scene as Unity builds and runs it. The tests use it too.
/// </summary>
public static class Scene
{
    // How many placeholders each art array holds: as many as LevelManager indexes. The rest get 2.
    static readonly Dictionary<string, int> artLengths = new Dictionary<string, int>
    {
        { "levelIcons", 11 },
        { "coinIconNumbers", 10 },
        { "bombIconNumbers", 10 },
        { "bombIcons", 3 },
        { "backgrounds", 1 }
    };

    /// <summary>
    /// Takes the command line's [WIDTHxHEIGHT] [PARENT] [KEY=VALUE ...], builds LevelManager on a
    /// screen of that size with blank art named after its fields, opens the chooser for the parent
    /// level as the level chooser does, and calls Start.
    /// </summary>
    public static LevelManager Open(params string[] args)
    {
        var width = 480;
        var height = 800;
        var parent = 0;
        foreach (var arg in args)
        {
            if (arg.Contains('='))
            {
                var pair = arg.Split('=', 2);
                PlayerPrefs.store[pair[0]] = pair[1];
            }
            else if (arg.Contains('x'))
            {
                var size = arg.Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            else
            {
                parent = int.Parse(arg);
            }
        }
        Screen.width = width;
        Screen.height = height;
        Time.deltaTime = 1f / 60f;
        var manager = new LevelManager { name = "LevelManager" };
        foreach (var field in typeof(LevelManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(Texture2D[]))
            {
                var art = new Texture2D[artLengths.GetValueOrDefault(field.Name, 2)];
                for (var i = 0; i < art.Length; i++)
                {
                    art[i] = new Texture2D { name = field.Name + "[" + i + "]" };
                }
                field.SetValue(manager, art);
            }
            else if (field.FieldType.IsSubclassOf(typeof(UnityEngine.Object)))
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                asset.name = field.Name;
                field.SetValue(manager, asset);
            }
        }
        LevelManager.clickedLevel = parent;
        LevelManager.LoadSubLevel(parent);
        Host.NewFrame();
        manager.SendMessage("Start");
        return manager;
    }

    public static void Frame(LevelManager manager)
    {
        Host.NewFrame();
        Run(manager);
    }

    public static void Key(LevelManager manager, KeyCode key)
    {
        Host.NewFrame();
        Input.keys.Add(key);
        Run(manager);
    }

    public static void Click(LevelManager manager, float x, float y)
    {
        Host.NewFrame();
        Host.click = new Vector2(x, y);
        Run(manager);
    }

    /// <summary>
    /// One frame on a phone with one touch in that phase at that x.
    /// </summary>
    public static void Touch(LevelManager manager, TouchPhase phase, float x)
    {
        Host.NewFrame();
        Application.platform = RuntimePlatform.Android;
        Input.touches = new[] { new UnityEngine.Touch { phase = phase, position = new Vector2(x, 0) } };
        Run(manager);
        Application.platform = default;
    }

    static void Run(LevelManager manager)
    {
        manager.SendMessage("Update");
        manager.SendMessage("OnGUI");
    }
}
