using System;

namespace Example
{
    /// <summary>Starts the game at scene 0, then plays the clicks typed on standard input, one a line.</summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Start(0);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Clicks.Run(line);
            }
        }
    }
}
