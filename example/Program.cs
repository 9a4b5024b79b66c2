// The start: builds the scene, runs the frames and reads one typed command a line from standard
// input (show, tap NAME [N], drag X1 Y1 X2 Y2, type NAME TEXT, key escape, wait SECONDS).
using System;

public static class Program
{
    public static void Main()
    {
        var game = new Game();
        string line;
        while (!game.Quit && (line = Console.ReadLine()) != null)
            Console.Write(game.Run(line));
    }
}
