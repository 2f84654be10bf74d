// Stands in for the device SDKs: GooglePlayDownloader (an Android phone whose expansion files are present)
// and Partytrack (install tracking, which does nothing here).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid() { return true; }

    /// <summary>The expansion folder, under the data folder.</summary>
    public static string GetExpansionFilePath()
    {
        string path = Path.Combine(Application.persistentDataPath, "obb");
        Directory.CreateDirectory(path);
        return path;
    }

    public static string GetMainOBBPath(string expansionFilePath) { return Present(expansionFilePath, "main.1.obb"); }
    public static string GetPatchOBBPath(string expansionFilePath) { return Present(expansionFilePath, "patch.1.obb"); }

    static string Present(string folder, string name)
    {
        string path = Path.Combine(folder, name);
        if (!File.Exists(path)) File.WriteAllBytes(path, new byte[0]);
        return path;
    }

    public static void FetchOBB() { }
}

public static class Partytrack
{
    public static void start(int appId, string appKey) { }
}
