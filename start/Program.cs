// The start's entry: builds the game, runs its first frame, then one typed command a line from
// standard input, printing the screen after each. An optional argument WIDTHxHEIGHT sets the
// screen (720x1280 by default).
using System;

namespace GameStart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int width = 720, height = 1280;
            string[] size = args.Length > 0 ? args[0].Split('x') : new string[0];
            if (args.Length > 0 && (size.Length != 2 || !int.TryParse(size[0], out width) || !int.TryParse(size[1], out height)))
            {
                Console.Error.WriteLine("usage: Game [WIDTHxHEIGHT]");
                return 2;
            }

            var game = new Game(width, height);
            game.Frame();
            Console.WriteLine(game.Describe());
            string line;
            while (!game.ended && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                if (!game.Run(line))
                    Console.WriteLine("commands: click NAME, tap, back, wait SECONDS, screen, quit");
                else if (!game.ended)
                    Console.WriteLine(game.Describe());
            }
            return 0;
        }
    }
}
