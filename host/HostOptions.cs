// The host's command-line options after the scene name: --mode and --players.
using System.Collections.Generic;

public class HostOptions
{
    public string mode = "";
    public int players;

    public static HostOptions Parse(string[] args)
    {
        HostOptions options = new HostOptions();
        List<string> list = new List<string>(args);
        int i = list.IndexOf("--mode");
        if (i >= 0 && i + 1 < list.Count) options.mode = list[i + 1];
        i = list.IndexOf("--players");
        if (i >= 0 && i + 1 < list.Count) options.players = int.Parse(list[i + 1]);
        return options;
    }
}
