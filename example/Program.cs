using System;

/// <summary>
/// The start: plays the game from one command a line on standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        string line;
        while (!host.Done && (line = Console.ReadLine()) != null)
        {
            host.Do(line);
        }
    }
}
