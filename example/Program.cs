// The start: dotnet run --project example [PLATFORM [SCENE]], then typed commands, one a line.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Boot(args.Length > 0 ? args[0] : "WindowsPlayer", args.Length > 1 ? args[1] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
    }
}
