// The example host: plays Unity's part (builds a scene's objects, runs frames) and the player's
// part (typed commands, one a line, from standard input).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project host -- SCENE [--mode MODE] [--players N]");
            Console.WriteLine("scenes: " + string.Join(", ", SceneDef.Names()));
            return 2;
        }
        HostSession session = HostSession.Start(args[0], HostOptions.Parse(args), Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            session.Run(line);
        }
        return 0;
    }
}
