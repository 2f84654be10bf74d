extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using server::StandInServer;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start does, in simulated time: one server stand-in on a free loopback port for
/// the whole run, the settings pointed at it, the first scene loaded from the same scene files, and the
/// start's typed commands.
/// </summary>
public static class Game
{
    static GameServer server;

    public static GameServer Server
    {
        get
        {
            if (server == null)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                server = new GameServer();
                server.Start(port);
                Settings.Set("server_port", port.ToString());
            }
            return server;
        }
    }

    /// <summary>Starts the game on a device of its own (a fresh one unless an earlier device is named).</summary>
    public static string Start(string device = null)
    {
        Server.ToString();
        device = device ?? Guid.NewGuid().ToString("N");
        Settings.Set("device_id", device);
        Settings.Set("data_folder", Path.Combine(Path.GetTempPath(), "game-tests", device));
        Player.Reset();
        Commands.Configure();
        Commands.Wait = Player.Step;
        UnityEngine.SceneManagement.SceneManager.LoadScene("IntroScene");
        return device;
    }

    /// <summary>Runs the start's commands; returns what they print.</summary>
    public static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(l => Commands.Execute(l)));
    }

    public static string Screen { get { return Commands.Show(); } }

    static int users;

    /// <summary>A number no other user of this run has, to make nicknames that the server takes.</summary>
    public static int Serial { get { return ++users; } }

    /// <summary>Past the splash, agrees to the terms and signs in as a guest.</summary>
    public static string SignInAsGuest()
    {
        return Run("wait 12", "send IntroManager ChoiceCheck Agree Disagree Agree", "send IntroManager Okay",
            "wait 2", "send IntroManager guestLogin", "wait 2");
    }

    /// <summary>A new device signed in with the given nickname, arrived in the lobby.</summary>
    public static string EnterLobby(string nickname)
    {
        Start();
        return SignInAsGuest() + Run("type InputBox " + nickname, "send NickNameManager NicknameCheck", "wait 1",
            "send PopUpManager ChoiceYes", "wait 6");
    }

    /// <summary>The server's state of the user signed in on this device.</summary>
    public static UserState User
    {
        get { lock (Server.Sync) return Server.Users.Last(u => u.DeviceId == Settings.Get("device_id")); }
    }
}
