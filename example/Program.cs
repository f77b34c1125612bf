// The start: builds scene 0 and reads commands from standard input, one a line.
using System;

public static class Program
{
    public static void Main()
    {
        Host.TempoReal = true;
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Host.Run(line)) break;
    }
}
