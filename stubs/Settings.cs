// Stand-in support: the one settings file (settings.ini, key=value lines) read by the engine stand-in,
// the sign-in stand-ins, the game server stand-in, the start and the tests.
using System;
using System.Collections.Generic;
using System.IO;

public static class Settings
{
    static Dictionary<string, string> values;

    public static string Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.ini");

    public static string Get(string key)
    {
        if (values == null)
        {
            values = new Dictionary<string, string>();
            if (File.Exists(Path))
                foreach (string line in File.ReadAllLines(Path))
                {
                    int eq = line.IndexOf('=');
                    if (line.TrimStart().StartsWith("#") || eq < 0) continue;
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
        }
        string value;
        return values.TryGetValue(key, out value) ? value : null;
    }

    /// <summary>Overrides one value for this process (tests use a free port and their own data folder).</summary>
    public static void Set(string key, string value)
    {
        Get(key);
        values[key] = value;
    }
}
