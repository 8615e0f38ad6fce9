// Plays the engine's host part: builds the scenes, reads typed commands, prints what each frame draws.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    // Scene 0 is the first scene, scene 1 the menu; scene N+1 is level N, which isn't in this project.
    public static void Scene(int index)
    {
        if (index == 0) new GameObject("loadlevel").AddComponent<loadlevel>();
        if (index != 1) return;
        var menu = new GameObject("MainUI");
        menu.AddComponent<AudioSource>();
        var ui = menu.AddComponent<MainUI>();
        // As the inspector would set them: blank placeholder art, each style named after its field.
        ui.main_bool = true;
        ui.bg_ = new Texture { name = "bg_", width = 1280, height = 800 };
        ui.ninja = new Texture { name = "ninja", width = 300, height = 500 };
        ui.title_tex = new Texture { name = "title_tex", width = 600, height = 150 };
        ui.bg_level = new Texture { name = "bg_level", width = 1280, height = 800 };
        foreach (var f in typeof(MainUI).GetFields())
            if (f.FieldType == typeof(GUIStyle)) f.SetValue(ui, new GUIStyle { name = f.Name });
        new GameObject("ads").AddComponent<Ads>();
    }

    public static void Main(string[] args)
    {
        Start(args);
        for (string line; !Player.quit && (line = Console.ReadLine()) != null;) Command(line);
    }

    /// <summary>Sets the screen from WIDTH HEIGHT (default 1280 800), loads scene 0 and runs its first frame.</summary>
    public static void Start(string[] args)
    {
        (Screen.width, Screen.height) = args.Length == 2 ? (int.Parse(args[0]), int.Parse(args[1])) : (1280, 800);
        Player.quit = false;
        Player.scenes = Scene;
        Player.Load(0);
        Player.Frame();
    }

    /// <summary>Runs one command's frames, then one frame with no input, and prints what it drew.</summary>
    public static void Command(string line)
    {
        var w = line.Split(' ');
        float Arg(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click": Player.Frame(click: (Arg(1), Arg(2))); break;
            case "key": Player.Frame(Enum.Parse<KeyCode>(w[1])); break;
            case "wait": for (int i = (int)MathF.Round(Arg(1) / Player.step); i > 0; i--) Player.Frame(); break;
            default: Console.WriteLine("commands: click X Y, key Escape, wait S"); return;
        }
        if (!Player.quit) Player.Frame();
        if (Player.quit) Console.WriteLine("quit");
        else Player.drawn.ForEach(Console.WriteLine);
    }
}
