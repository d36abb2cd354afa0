// Does the engine's part for the game: loads the scene named as the argument (else MainMenu),
// then reads commands from standard input, one a line, until Application.Quit or the end of the
// input: frames N, key NAME, hold NAME N, click LABEL [n], type TEXT, slide VALUE [n],
// wait SECONDS, screen, quit.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "MainMenu");

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            if (!Run(line))
                return;
        }
    }

    /// <summary>
    /// Runs one command; false for quit.
    /// </summary>
    private static bool Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1);
        string[] words = rest.Split(' ');
        // A trailing number counts (hold) or picks the n-th control (click, slide).
        int number = 1;
        bool numbered = words.Length > 1 && int.TryParse(words[words.Length - 1], out number);
        if (!numbered)
            number = 1;
        string withoutNumber = numbered ? rest.Substring(0, rest.LastIndexOf(' ')) : rest;

        switch (command)
        {
            case "frames":
                Host.RunFrames(int.Parse(rest));
                break;
            case "key":
                Host.HoldKey(rest, 1);
                Host.RunFrames(1);
                break;
            case "hold":
                Host.HoldKey(words[0], number);
                Host.RunFrames(number);
                break;
            case "click":
                Host.Click(withoutNumber, number);
                Host.RunFrames(1);
                break;
            case "type":
                Host.Type(rest);
                Host.RunFrames(1);
                break;
            case "slide":
                Host.Slide(float.Parse(words[0], CultureInfo.InvariantCulture), number);
                Host.RunFrames(1);
                break;
            case "wait":
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, CultureInfo.InvariantCulture)));
                break;
            case "screen":
                Console.Write(Host.Screen());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
        return true;
    }
}
