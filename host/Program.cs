// The start: loads "Init" and plays commands read one a line from standard input (see GameHost).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = GameHost.DefaultPrefsFile;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length)
                prefs = args[++i];
            else
            {
                Console.Error.WriteLine("usage: host [--prefs FILE] < commands");
                return 2;
            }
        }
        GameHost host = new GameHost(prefs);
        host.Start();
        host.Run(Console.In);
        return 0;
    }
}
