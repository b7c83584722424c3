using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, doing the engine's part: it loads the game scene, then takes one command a line from
/// standard input (a key name, a number of frames, or a button: restart, menu, quit) and prints
/// what the screen shows after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool running = true;
        Application.quitting += () => running = false;
        Start();
        Show();
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
            Show();
        }
    }

    /// <summary>
    /// Registers the scenes by build index and loads the game scene, as the engine does at launch.
    /// </summary>
    public static void Start()
    {
        // The menu's contents are not in the game's scripts: an empty scene.
        SceneManager.scenes[0] = () => { };
        SceneManager.scenes[1] = GameScene.Build;
        SceneManager.LoadScene(1);
        Frames(2);
    }

    /// <summary>
    /// Runs frames: a scene asked for is loaded at the end of the first and started in the next.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static void Command(string line)
    {
        GameManager game = GameManager.Instance;
        switch (line)
        {
            case "restart":
                game.Restart();
                Frames(2);
                break;
            case "menu":
                game.Retouraumenu();
                Frames(2);
                break;
            case "quit":
                game.Quitter();
                break;
            default:
                if (int.TryParse(line, out int frames))
                {
                    Frames(frames);
                }
                else
                {
                    Keyboard.Press(line);
                }
                break;
        }
    }

    static void Show()
    {
        GameManager game = GameManager.Instance;
        if (game == null)
        {
            Console.WriteLine("Menu");
            return;
        }
        GameObject[] ui = { game.Ingame, game.GameOVER, game.GameWIN, game.GameScore, game.GamePause, game.GameLives, game.BoutonRestart };
        string shown = string.Join(", ", ui.Where(o => o.activeSelf).Select(o => o.name));
        Console.WriteLine($"[{shown}] {game.GameScoreText.text} | {game.GameHighScoreText.text} | {game.GameLivesText.text}");
    }
}
