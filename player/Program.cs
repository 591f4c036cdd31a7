using System;
using System.IO;
using UnityEngine;

/// <summary>
/// dotnet run --project player [-- SceneName] [--data DIR]: loads the scene (MainMenu unless
/// named), then runs the commands read from standard input until quit or its end.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = SceneEnum.MainMenu.ToString();
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else scene = args[i];
        }
        Directory.CreateDirectory(data);

        Host.SetVersion(BuildConstants.version);
        Host.SetDataPath(data);
        Host.SceneLoaded += name => Console.WriteLine("scene: " + name);
        Scenes.Register();
        Commands.Watch();
        Host.LoadScene(scene);
        Commands.Execute(string.Empty);

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
        return 0;
    }
}
