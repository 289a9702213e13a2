// Runs the host's commands on a scene, as a player types them, and returns what it printed. The
// stand-in's state is global, so the tests run one at a time, each on a fresh start.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
    static TestHost()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "gamehall-tests-" + Environment.ProcessId + ".json"));
    }

    /// <summary>Starts the scene with these options and runs the commands, one a line; started runs once the app has started.</summary>
    public static string Run(string scene, string commands, string options = "", Action started = null)
    {
        UnityEngine.PlayerPrefs.Reload();
        StringWriter output = new StringWriter();
        HostSession session = HostSession.Start(scene, HostOptions.Parse(options.Split(' ')), output);
        if (started != null) started();
        foreach (string line in commands.Split('\n')) session.Run(line);
        return output.ToString();
    }

    /// <summary>A port of this machine's loopback that is free now, for a server stand-in of a test's own.</summary>
    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A server stand-in prints from its own thread: waits a moment for the line.</summary>
    public static void AssertPrinted(StringWriter log, string part)
    {
        for (int i = 0; i < 50 && !log.ToString().Contains(part); i++) Thread.Sleep(40);
        Assert.Contains(part, log.ToString());
    }
}
