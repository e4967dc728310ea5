/*
 * The start: plays the part of the engine's editor and player. It registers the scene builders,
 * loads MainMenu and runs frames from typed console input: the name of an active button clicks it,
 * and keys among w, a, s, d (none for an empty line) are held as the Horizontal and Vertical axes
 * for one second of frames. After each line it shows the texts, the buttons and the player.
 * Start it with --delete-scores to tick deleteScores on the menu.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.deleteScores = Array.IndexOf(args, "--delete-scores") >= 0;
        Scenes.Register();
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        Engine.quit = false;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Show(output);
        for (string line; !Engine.quit && (line = input.ReadLine()) != null;)
        {
            line = line.Trim();
            if (Scenes.buttons.Exists(button => button && button.activeInHierarchy && button.name == line))
            {
                Click(line);
                Engine.Frame();
            }
            else if (line.Trim('w', 'a', 's', 'd').Length == 0)
            {
                Input.axes["Horizontal"] = (line.Contains('d') ? 1 : 0) - (line.Contains('a') ? 1 : 0);
                Input.axes["Vertical"] = (line.Contains('w') ? 1 : 0) - (line.Contains('s') ? 1 : 0);
                for (int frame = 0; frame < 50; frame++)
                {
                    Engine.Frame();
                }
                Input.axes.Clear();
            }
            else
            {
                output.WriteLine("Type the name of a button, or keys among w, a, s, d.");
            }
            if (!Engine.quit)
            {
                Show(output);
            }
        }
    }

    public static void Click(string button) => GameObject.Find("ButtonHandler").GetComponent<ButtonHandler>().LoadScene(button);

    static void Show(TextWriter output)
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.text != string.Empty)
            {
                output.WriteLine(text.text);
            }
        }
        output.WriteLine("Buttons: " + string.Join(", ", Scenes.buttons.FindAll(button => button && button.activeInHierarchy).ConvertAll(button => button.name)));
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            Vector3 position = player.transform.position;
            output.WriteLine($"Player at ({position.x:F1}, {position.y:F1}), mass {player.GetComponent<Rigidbody2D>().mass:F2}, " +
                $"camera size {GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize:F2}");
        }
        output.WriteLine();
    }
}
