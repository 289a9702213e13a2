// The server stand-in as a program: `dotnet run --project stubs/Server`. Its ports come from the
// settings the client reads (GAMEHALL_WEB_URL, GAMEHALL_GAME_SERVER), on this machine's loopback.
using System;
using System.Threading;

public static class Program
{
    public static void Main()
    {
        int webPort = new Uri(GameHallServer.Setting("GAMEHALL_WEB_URL", "http://127.0.0.1:8090/")).Port;
        string game = GameHallServer.Setting("GAMEHALL_GAME_SERVER", "127.0.0.1:8091");
        int gamePort = int.Parse(game.Substring(game.LastIndexOf(':') + 1));
        GameHallServer.Start(webPort, gamePort, Console.Out);
        Console.WriteLine("web service on http://127.0.0.1:" + webPort + "/, game server on 127.0.0.1:" + gamePort);
        Thread.Sleep(Timeout.Infinite);
    }
}
