using System;

namespace Host
{
    /// <summary>
    /// `dotnet run --project host [dorsalio]`: starts the game and runs the commands read from
    /// standard input, one a line, until quit or the end of input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            GameHost.Start(args);
            string line;
            while (!GameHost.Ended && (line = Console.ReadLine()) != null)
                GameHost.Run(line);
            GameHost.Run("quit");
        }
    }
}
