using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts level 1 and plays it from the player's commands on standard input, one a line:
///   move NAME X Y Z   puts an object of the level at a world position
///   press BUTTON      presses a screen button (a GameplayScreensHandler method)
///   drag DX DY        drags the pointer by DX, DY pixels over half a second
///   wait SECONDS      lets the game run
///   quit              quits the game
/// Blank lines and lines starting with # are skipped. The game's log is printed as it runs.
/// </summary>
public static class Program
{
    static Level1 level;
    static string objective;

    public static void Main()
    {
        level = Level1.Build();
        PlayerPrefs.SetInt("SelectedLevel", 0);
        Frames(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                if (!Run(words))
                    break;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Bad command: " + line);
            }
        }
        Console.WriteLine(level["LevelComplete"].activeSelf ? "Level complete screen shown." : "Level not complete.");
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "move":
                if (!level.Objects.TryGetValue(words[1], out GameObject go))
                {
                    Console.WriteLine("Unknown object: " + words[1]);
                    break;
                }
                go.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                Frames(1);
                break;
            case "press":
                level.Handler.gameObject.SendMessage(words[1]);
                Frames(1);
                break;
            case "drag":
                Drag(Number(words[1]), Number(words[2]));
                break;
            case "wait":
                Frames((int)Math.Round(Number(words[1]) / Time.deltaTime));
                break;
            case "quit":
                Engine.Quit();
                return false;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Presses the pointer, moves it by dx, dy over 25 frames and lets go. The mouse axes get each
    /// frame's movement scaled by 0.1, as Unity's input settings scale them.
    /// </summary>
    static void Drag(float dx, float dy)
    {
        const int steps = 25;
        Input.mousePosition = Vector3.zero;
        Input.SetMouseButton(true);
        Frames(1);
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = new Vector3(dx * i / steps, dy * i / steps, 0);
            Input.SetAxis("Mouse X", dx / steps * 0.1f);
            Input.SetAxis("Mouse Y", dy / steps * 0.1f);
            Frames(1);
        }
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
        Input.SetMouseButton(false);
        Frames(1);
    }

    /// <summary>Steps the game, printing each objective the handler hands out.</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
            string text = level.Handler.TaskText.text;
            if (text != objective)
                Console.WriteLine("Objective: " + (objective = text));
        }
    }
}
