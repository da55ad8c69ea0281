// The start: `dotnet run --project player -- [--data DIR] [--seed N] [SCENE]`, then commands on standard input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "data", scene = "Marquesina";
        int? seed = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else scene = args[i];
        }
        Host host = new Host(data, seed, scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string said = host.Run(line);
            if (said.Length > 0) Console.WriteLine(said);
        }
        return 0;
    }
}
