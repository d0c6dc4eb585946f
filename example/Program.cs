using System;
using System.IO;

/// <summary>
/// Starts the game and plays a script of host events: dotnet run --project example -- SCRIPT
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- SCRIPT");
            return 2;
        }
        string[] lines = File.ReadAllLines(args[0]);
        using (Host host = new Host())
        {
            for (int i = 0; i < lines.Length; i++)
            {
                try
                {
                    host.Play(lines[i]);
                }
                catch (FormatException e)
                {
                    Console.Error.WriteLine(args[0] + ":" + (i + 1) + ": " + e.Message);
                    return 1;
                }
            }
        }
        return 0;
    }
}
