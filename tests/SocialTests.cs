extern alias server;
using System;
using System.Collections;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J35-J38: friends and mail (social), the player market (Market) and the PvP list (pvpScene).</summary>
public class SocialTests
{
    static string Nick(string prefix) { return prefix + DateTime.Now.Ticks % 100000; }

    /// <summary>A tap on a button that carries a SubEventTrigger: press, release, click, then its tween.</summary>
    static string[] Tap(string button)
    {
        return new[] { "send " + button + " OnPress true", "send " + button + " OnPress false", "send " + button + " OnClick", "wait 0.2" };
    }

    /// <summary>From the lobby: the top bar's social button, then friends (btnFreid), mail (btnPost) or market (btnMarket).</summary>
    static void Open(string button) { Game.Run("send CoinDataManager BtnSocial", "wait 1", "send SocialPopup " + button, "wait 6"); }

    /// <summary>Starts an earlier device again: it signs in as the same guest and reaches the lobby.</summary>
    static void Back(string device) { Game.Start(device); Game.Run("wait 12", "send IntroManager guestLogin", "wait 6"); }

    static T Locked<T>(Func<T> read) { lock (Game.Server.Sync) return read(); }

    /// <summary>A request or friendship is kept as a pair of rows, one on each side.</summary>
    static void Relate(UserState a, string aType, UserState b, string bType)
    {
        lock (Game.Server.Sync)
        {
            a.Friends.Add(new Friend { FriendId = b.Id, Type = aType });
            b.Friends.Add(new Friend { FriendId = a.Id, Type = bType });
        }
    }

    static UserState Seed(string id) { lock (Game.Server.Sync) { Game.Server.SeedWorld(); return Game.Server.FindUser(id); } }

    [Fact]
    public void FriendsSendAcceptAndDeleteARequestBetweenTwoPlayers()
    {
        Game.EnterLobby(Nick("가람"));
        string deviceA = Settings.Get("device_id");
        UserState a = Game.User;
        Game.EnterLobby(Nick("나래"));
        UserState b = Game.User;
        Open("btnFreid");
        Assert.Contains("Friend/inviteFriend: 등록된 친구 : 0 / 30", Game.Screen);
        Game.Run("send Friend btnTap ADD", "type search " + a.Nickname, "send Friend btnSearchF", "wait 0.5");
        Assert.Contains("Friend/ADD/Grid/Friend_Item(Clone)/Name: Lv1 " + a.Nickname, Game.Screen);
        Game.Run(Tap("invite[1]"));
        Game.Run("send Friend btnTap SEND", "wait 0.1");
        Assert.Contains("Friend/SEND/Grid/Friend_Item(Clone)/Name: Lv1 " + a.Nickname, Game.Screen);
        Assert.Equal("Send", Locked(() => b.Friends.Single(f => f.FriendId == a.Id).Type));

        Back(deviceA);
        Open("btnFreid");
        Game.Run("send Friend btnTap RECEIVE", "wait 0.1");
        Assert.Contains("Friend/RECEIVE/Grid/Friend_Item(Clone)/Name: Lv1 " + b.Nickname, Game.Screen);
        Game.Run(Tap("ok[1]"));
        Game.Run("send Friend btnTap LIST", "wait 0.1");
        Assert.Contains("Friend/LIST/Grid/Friend_Item(Clone)/Name: Lv1 " + b.Nickname, Game.Screen);
        Assert.Contains("등록된 친구 : 1 / 30", Game.Screen);
        Assert.Equal("Friend", Locked(() => b.Friends.Single(f => f.FriendId == a.Id).Type));

        Game.Run(Tap("del[1]"));
        Assert.Contains("lblText: 친구 목록에서 삭제 하시겠습니까?.", Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5");
        Assert.Contains("등록된 친구 : 0 / 30", Game.Screen);
        Assert.DoesNotContain(b.Nickname, Game.Screen);
        Assert.Empty(Locked(() => a.Friends.Concat(b.Friends).ToList()));
    }

    [Fact]
    public void SearchNeedsTextSkipsARepeatAndSaysWhenNoOneMatches()
    {
        Game.EnterLobby(Nick("검색"));
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "type search 없는사람", "send Friend btnSearchF", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 해당 검색어와 일치하는 유저가 없습니다.", Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5", "send Friend btnSearchF", "wait 0.5");
        Assert.DoesNotContain("popup/Popup/lblText", Game.Screen);
        Game.Run("type search", "wait 0.1");
        Assert.Contains("Friend/EQUALS/Grid/Friend_Item(Clone)/Name", Game.Screen);
        Game.Run("send Friend btnSearchF", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 검색어를 입력해 주세요.", Game.Screen);
    }

    [Theory]
    [InlineData("Friend", "Friend", "이미 친구목록에 있습니다.")]
    [InlineData("Send", "Receive", "이미 요청 목록에 있습니다.")]
    [InlineData("Receive", "Send", "이미 요청 받은 목록에 있습니다.")]
    [InlineData(null, null, "친구 ID 정보 오류.")]
    public void ARequestToAFriendAPendingOneOrYourselfIsRefused(string mine, string theirs, string message)
    {
        Game.EnterLobby(Nick("거부"));
        UserState me = Game.User, other = mine == null ? me : Seed("9002");
        if (mine != null) Relate(me, mine, other, theirs);
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "type search " + other.Nickname, "send Friend btnSearchF", "wait 0.5");
        Game.Run(Tap("invite[1]"));
        Assert.Contains("popup/Popup/lblText: " + message, Game.Screen);
        Assert.Equal(mine == null ? 0 : 1, Locked(() => me.Friends.Count));
    }

    [Fact]
    public void ThirtyFriendsIsTheLimitOnEitherSide()
    {
        Game.EnterLobby(Nick("인기"));
        UserState full = Game.User;
        lock (Game.Server.Sync)
            for (int i = 0; i < 30; i++)
            {
                var other = new UserState { Id = Game.Server.Users.Max(u => u.Id) + 1 };
                Game.Server.Users.Add(other);
                Relate(full, "Friend", other, "Friend");
            }
        Relate(full, "Receive", Seed("9003"), "Send");
        Open("btnFreid");
        Assert.Contains("등록된 친구 : 30 / 30", Game.Screen);
        Game.Run("send Friend btnTap ADD", "wait 0.1");
        Game.Run(Tap("invite[1]"));
        Assert.Contains("popup/Popup/lblText: 더 이상 친구를 등록할 수 없습니다.", Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5", "send Friend btnTap RECEIVE", "wait 0.1");
        Game.Run(Tap("ok[1]"));
        Assert.Contains("popup/Popup/lblText: 더 이상 친구를 등록할 수 없습니다", Game.Screen);
        Assert.Equal(31, Locked(() => full.Friends.Count));

        Game.EnterLobby(Nick("팬"));
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "type search " + full.Nickname, "send Friend btnSearchF", "wait 0.5");
        Game.Run(Tap("invite[1]"));
        Assert.Contains("popup/Popup/lblText: 상대방 친구목록이 꽉찼습니다.", Game.Screen);
        Assert.Empty(Locked(() => Game.User.Friends.ToList()));
    }

    [Fact]
    public void ACancelledOrRejectedRequestLeavesBothLists()
    {
        Game.EnterLobby(Nick("취소"));
        UserState me = Game.User, first = Seed("9001"), second = Seed("9002");
        Relate(me, "Receive", first, "Send");
        Relate(me, "Receive", second, "Send");
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "wait 0.1");
        Game.Run(Tap("invite[1]"));
        Assert.Equal(3, Locked(() => me.Friends.Count));
        Game.Run("send Friend btnTap SEND", "wait 0.1");
        Game.Run(Tap("cancel[1]"));
        Assert.DoesNotContain("Friend/SEND/Grid", Game.Screen);
        Assert.Equal(2, Locked(() => me.Friends.Count));

        Game.Run("send Friend btnTap RECEIVE", "wait 0.1");
        Game.Run(Tap("reject[2]"));
        Assert.Contains("Friend/RECEIVE/Grid/Friend_Item(Clone)/Name: Lv" + first.Level + " " + first.Nickname, Game.Screen);
        Assert.DoesNotContain(second.Nickname, Game.Screen);
        Assert.Equal(new[] { first.Id }, Locked(() => me.Friends.Select(f => f.FriendId).ToArray()));
        var rows = (IDictionary)typeof(FriendSystem).GetField("dicFriend", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(UnityEngine.Object.FindObjectOfType<FriendSystem>());
        Assert.Equal(first.Id.ToString(), ((IList)rows[FriendSystem.TAP.RECEIVE]).Cast<FriendItem>().Single().friend_id);
    }

    [Fact]
    public void MailIsListedThenClaimedOneByOneOrAllAtOnce()
    {
        Game.EnterLobby(Nick("우편"));
        UserState me = Game.User;
        Open("btnPost");
        string screen = Game.Screen;
        foreach (string item in new[] { "1000골드", "50다이아", "10소환석", "마법 가루 3개", "강철 검" })
            Assert.Contains("Post_Item(Clone)/goLabel/lbItemName: " + item, screen);
        Assert.Contains("Post_Item(Clone)/goLabel/lbNickName: 운영자", screen);
        Assert.Contains("Post_Item(Clone)/goLabel/lbTime: 167시간", screen);

        Game.Run("send btnGet[1] OnClick", "wait 0.5");
        Assert.Contains("lbGold: 11,000", Game.Screen);
        Assert.DoesNotContain("1000골드", Game.Screen);
        Assert.Equal(new[] { 11000, 4 }, Locked(() => new[] { me.Gold, me.Mails.Count }));

        Game.Run("wait 1", "send Post BtnAllGet", "wait 1");
        Assert.DoesNotContain("lbItemName", Game.Screen);
        Assert.Equal(new[] { 11000, 550, 30, 3, 0 }, Locked(() => new[] { me.Gold, me.Dia, me.Summoner, me.Count(me.Materials, "item_m_05"), me.Mails.Count }));
        Assert.Contains(Locked(() => me.Weapons.ToList()), w => w.Code == "weapon_sword_02");
    }
}
