// Stands in for the device SDKs: GooglePlayDownloader (an Android phone whose expansion files are present)
// and Partytrack (install tracking, which does nothing here).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid() { return true; }

    /// <summary>The expansion folder, under the data folder; its files count as present.</summary>
    public static string GetExpansionFilePath() { return Path.Combine(Application.persistentDataPath, "obb"); }

    public static string GetMainOBBPath(string expansionFilePath) { return Path.Combine(expansionFilePath, "main.1.obb"); }
    public static string GetPatchOBBPath(string expansionFilePath) { return Path.Combine(expansionFilePath, "patch.1.obb"); }

    public static void FetchOBB() { }
}

public static class Partytrack
{
    public static void start(int appId, string appKey) { }
}
