/*
 * Runs one game, or the book scene, from the command line. A game is looked up by name, loaded,
 * and advanced in fixed steps of game time, and before each typed click the program prints what is
 * shown and what can be clicked. The game loop ends when the scene reports stars or input runs
 * out. Book mode reads a verb and an object name on each line instead.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: plays one of the games, or the book's page pair, on the engine stand-in. Each line
    /// typed names an object to click; the program runs a few seconds of game time after it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Seconds of game time run after loading and after every click.
        /// </summary>
        private const float StepSeconds = 4f;

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: dotnet run --project example -- <GameName>|book");
                // Lists the known game names so the user can pick one. Calling with no arguments
                // is not treated as an error, so the exit code is 0.
                Console.WriteLine(string.Join(Environment.NewLine, Scene.Builders.Keys));
                return 0;
            }
            if (args[0] == "book")
                return PlayBook();
            if (!Scene.Builders.ContainsKey(args[0]))
            {
                Console.Error.WriteLine("No game named " + args[0]);
                return 1;
            }
            var scene = Scene.Load(args[0]);
            Host.Run(StepSeconds);
            for (string line; ; )
            {
                // Stars is checked before each prompt, so a game ended by the last click is
                // reported before the next read.
                if (scene.Stars != null)
                {
                    Console.WriteLine($"Game over: {scene.Stars} stars");
                    return 0;
                }
                Console.WriteLine("You see: " + string.Join(" | ", Scene.Pictures().Select(Scene.Shows)));
                Console.WriteLine("You can click: " + string.Join(" | ", Scene.Clickable().Where(Scene.Visible).Select(Scene.Shows)));
                if ((line = Console.ReadLine()) == null)
                    return 0;
                if (!Scene.Click(line.Trim()))
                    Console.WriteLine("Nothing to click named " + line.Trim());
                Host.Run(StepSeconds);
            }
        }

        private static int PlayBook()
        {
            Book.Load(Console.WriteLine);
            Host.Run(0.1f);
            Console.WriteLine("Type: click NAME, over NAME or off NAME, with NAME left area or right area");
            for (string line; (line = Console.ReadLine()) != null;)
            {
                // Splits into at most two parts, so a name with a space, such as "left area",
                // stays whole. A line without a space finds nothing.
                string[] words = line.Trim().Split(' ', 2);
                GameObject target = Host.Objects.FirstOrDefault(go => words.Length == 2 && go.name == words[1]);
                if (target == null)
                    Console.WriteLine("Nothing named " + (words.Length == 2 ? words[1] : line));
                else if (words[0] == "click")
                    Host.Click(target);
                else if (words[0] == "over")
                    Host.PointerEnter(target);
                else if (words[0] == "off")
                    Host.PointerExit(target);
                Host.Run(0.1f);
            }
            return 0;
        }
    }
}
