extern alias server;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J1-J5: the intro, the terms, sign-in, the nickname and entering the lobby.</summary>
public class IntroTests
{
    [Fact]
    public void StartShowsTheTermsOnceThenTheLoginPanel()
    {
        // The returned device id lets the second half restart on the same device, with the same
        // settings and data folder.
        string device = Game.Start();
        // Twelve simulated seconds carry the intro past the splash, which is when the terms panel
        // is up.
        Game.Run("wait 12");
        Assert.True(GameObject.Find("Accessterms") != null);
        Assert.Null(GameObject.Find("Login"));
        // This choice set is accepted, while the terms test below shows that Agree Disagree
        // Disagree leads to the quit prompt instead.
        Game.Run("send IntroManager ChoiceCheck Agree Disagree Agree", "send IntroManager Okay");
        Assert.Null(GameObject.Find("Accessterms"));
        Assert.True(GameObject.Find("Login") != null);
        // The logout test checks that this key is deleted again.
        Assert.Equal(1, PlayerPrefs.GetInt("Accssterms_Check"));

        // A restart on the same device must skip the terms because the stored agreement is read
        // back.
        Game.Start(device);
        Game.Run("wait 12");
        Assert.Null(GameObject.Find("Accessterms"));
        Assert.True(GameObject.Find("Login") != null);
    }

    [Fact]
    public void MaintenanceShowsTheNoticeAndOkQuits()
    {
        // The server_info table is shared by every test in the run, so is_live is put back to "1"
        // in finally; otherwise every later start would show the notice.
        var info = Game.Server.Tables["server_info"].Rows[0];
        info["is_live"] = "0";
        try
        {
            Game.Start();
            Game.Run("wait 12");
            Assert.Contains("OneButton_Label: " + info["game_notice"], Game.Screen);
            Game.Run("send PopUpManager ChoiceYes");
            // The quit is recorded on Player instead of closing anything.
            Assert.True(Player.Quit);
        }
        finally { info["is_live"] = "1"; }
    }

    [Fact]
    public void TermsNeedAChoiceAndDisagreeingAsksToQuit()
    {
        Game.Start();
        // Pressing Okay with no choices made gives a one-button prompt and leaves the terms panel
        // open.
        Game.Run("wait 12", "send IntroManager Okay");
        Assert.Contains("NoneButton_Label: 선택해주세요.", Game.Screen);
        Game.Run("send IntroManager ChoiceCheck Agree Disagree Disagree", "send IntroManager Okay");
        Assert.Contains("TwoButton_Label: 동의하지 않으면", Game.Screen);
        Game.Run("send PopUpManager ChoiceYes");
        Assert.True(Player.Quit);
    }

    [Fact]
    public void GuestSignInOfANewDeviceAsksForANickname()
    {
        Game.Start();
        Game.SignInAsGuest();
        Assert.True(GameObject.Find("NickName") != null);
        // After guest sign-in the server already holds a user for this device, but its nickname is
        // still null.
        Assert.Null(Game.User.Nickname);
    }

    [Theory]
    [InlineData("Google_Button", "google")]
    [InlineData("Naver_Button", "naver")]
    public void SignInWithTheLocalAccount(string button, string loginType)
    {
        Game.Start();
        Game.Run("wait 12", "send IntroManager ChoiceCheck Agree Disagree Agree", "send IntroManager Okay",
            "send IntroManager LoginButtons " + button, "wait 3");
        Assert.True(GameObject.Find("NickName") != null);
        // Users is the server's shared list, so it is read under Sync; the login id is the one the
        // client saved under signin_id.
        lock (Game.Server.Sync)
            Assert.Contains(Game.Server.Users, u => u.LoginType == loginType && u.LoginId == Settings.Get("signin_id"));
    }

    [Fact]
    public void NicknameChecksGiveTheirMessages()
    {
        // Another device registers a nickname first, so that the later check can see it as taken.
        Game.EnterLobby("선배" + Game.Serial);
        string taken = Game.User.Nickname;
        Game.Start();
        Game.SignInAsGuest();
        string Check(string nick)
        {
            // Each check retypes the box, and the short 0.2-second wait is enough for the answer
            // to reach the screen.
            Game.Run("wait 1.5", "type InputBox " + nick, "send NickNameManager NicknameCheck", "wait 0.2");
            return Game.Screen;
        }
        Assert.Contains("닉네임이 너무 짧습니다.", Check("a"));
        Assert.Contains("사용 할 수 없는 닉네임 입니다.", Check("너는바보야"));
        Assert.Contains("사용 할 수 없는 닉네임 입니다.", Check("a_b"));
        // The taken message is prefixed with the nickname itself.
        Assert.Contains(taken + "이미 등록된 닉네임입니다.", Check(taken));
        Assert.Contains("닉네임이 너무 깁니다.", Check("abcdefghij"));
        Assert.Contains("사용가능한 닉네임입니다.", Check("새용사"));
    }

    [Fact]
    public void AGoodNicknameIsStoredAndTheLobbyShowsTheUser()
    {
        string nick = "용사" + Game.Serial;
        Game.EnterLobby(nick);
        Assert.Equal("LobbyScene", Player.SceneName);
        var user = Game.User;
        Assert.Equal(nick, user.Nickname);
        string screen = Game.Screen;
        Assert.Contains("lbNickName: " + nick, screen);
        Assert.Contains("lbGold: " + user.Gold.ToString("N0"), screen);
        Assert.Contains("lbLevel: LEVEL. [81BEF7]" + user.Level, screen);

        // The same device needs only guestLogin after the splash, since its terms and nickname are
        // already stored, and it lands straight in the lobby.
        Game.Start(Settings.Get("device_id"));
        Game.Run("wait 12", "send IntroManager guestLogin", "wait 6");
        Assert.Equal("LobbyScene", Player.SceneName);
        Assert.Contains("lbNickName: " + nick, Game.Screen);
    }

    [Fact]
    public void ATapReachesWhatTheScenePlacesNeverTheFrameworkTheCodeMakes()
    {
        Game.EnterLobby("탭" + Game.Serial);
        int dia = Game.User.Dia;
        // No object named User is reachable by send, which prints "no object User"; the Dia check
        // then shows the server was not changed.
        Assert.Equal("no object User", Game.Run("send User Set_MyGold 0 1000 0", "wait 1"));
        Assert.Equal(dia, Game.User.Dia);
        // LobbyManager is placed in the scene, so the send reaches it and prints nothing.
        Assert.Equal("", Game.Run("send LobbyManager InventoryButton"));
    }
}
