/*
 * These tests drive the lobby, its top bar and its popups, each on a new user made by Enter with a
 * random short nickname. Seed changes that user's server state under Sync, and Reenter signs the
 * same device in again so the client loads the changed state. Purchases succeed only after
 * StandInStore.ApproveNextPurchase; without it a store button credits nothing. Several numbers
 * derive from a new user's start, such as 500 dia and 3 ability points.
 */
extern alias server;
using System;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>J6-J14: the lobby, the top bar and its popups.</summary>
public class LobbyTests
{
    /// <summary>A new user in the lobby; returns the nickname.</summary>
    static string Enter()
    {
        // "lb" plus 6 hex digits makes 8 characters, which is under the length rejected in the
        // nickname test (10 characters gave the too-long message).
        string nick = "lb" + Guid.NewGuid().ToString("N").Substring(0, 6);
        Game.EnterLobby(nick);
        Assert.Equal("LobbyScene", Player.SceneName);
        return nick;
    }

    /// <summary>The same device signs in again and comes back to the lobby.</summary>
    static void Reenter()
    {
        // The terms and nickname are already stored, so only guestLogin is needed before the lobby
        // returns.
        Game.Start(Settings.Get("device_id"));
        Game.Run("wait 12", "send IntroManager guestLogin", "wait 6");
    }

    static void Seed(Action<UserState> change)
    {
        // Game.User locks Sync again on the same thread, which Monitor allows.
        lock (Game.Server.Sync) change(Game.User);
    }

    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void LobbyButtonsGoThroughLoadingToTheirScenes()
    {
        Enter();
        // The leaderboard gives a one-button notice instead of leaving the lobby; "show" appends
        // the screen to the output.
        Assert.Contains("NoneButton_Label: 리더보드\\n아직 준비중 입니다.", Game.Run("send LobbyManager BtnLeaderboard", "show"));
        // Each entry is a lobby button followed by the scene it should reach.
        foreach (string hop in new[] { "BtnBlackSmith Blacksmith", "BtnAltar Altar", "CharButton Character", "InventoryButton Inventory",
            "InAppButton InApp", "GotoPvP pvpScene", "GotoWorldBoss worldboss", "GotoGameScene GameScene", "GotoLoby LobbyScene" })
        {
            string[] p = hop.Split(' ');
            // After 0.7 seconds the game is still in LoadingScene, and the next 3 seconds bring
            // the target scene.
            Game.Run("send LobbyManager " + p[0], "wait 0.7");
            Assert.Equal("LoadingScene", Player.SceneName);
            Game.Run("wait 3");
            Assert.Equal(p[1], Player.SceneName);
            // The next hop sends to LobbyManager, which is found only in the lobby, so every other
            // scene is left by signing in again.
            if (p[1] != "LobbyScene") Reenter();
        }
    }

    [Fact]
    public void BackKeyClosesAPopupThenHelpThenAPageThenAsksToQuit()
    {
        Enter();
        // The order tested is that escape closes the ability popup first, then the help page shown
        // to a new user, then the second lobby page, and only then asks to quit.
        Game.Run("send AbilityPopup AbilityShow", "wait 0.5");
        Assert.Contains("ability/lbExtraPoint: 3", Game.Screen);
        Game.Run("key escape", "wait 0.5");
        Assert.DoesNotContain("ability/lbExtraPoint", Game.Screen);
        Assert.True(Shown("help_1"));
        Game.Run("key escape");
        Assert.False(Shown("help_1"));
        Game.Run("send LobbyManager NextPage", "wait 0.5");
        Assert.DoesNotContain("LobbyMenu/lbGold", Game.Screen);
        Game.Run("key escape");
        Assert.Contains("LobbyMenu/lbGold", Game.Screen);
        Game.Run("key escape", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 게임을 종료하시겠습니까?", Game.Screen);
        // Cancel dismisses the quit prompt, so a second escape is needed to reopen it before Ok
        // quits.
        Game.Run("send popup BtnCancel", "wait 0.5", "key escape", "wait 0.5", "send popup BtnOk");
        Assert.True(Player.Quit);
    }

    [Fact]
    public void TopBarFollowsTheScenesAndOpensItsPopupsInEach()
    {
        string nick = Enter();
        Assert.Contains("goTopBar/lbNickName: " + nick, Game.Screen);
        Game.Run("send LobbyManager GotoWorldBoss", "wait 0.7");
        // The top bar is absent during loading and comes back once the world boss scene is up.
        Assert.DoesNotContain("goTopBar", Game.Screen);
        // Option tab 2 shows the member number, which must match the server's user id.
        Game.Run("wait 3", "send CoinDataManager BtnOption", "wait 0.5", "send OptionPopup OnClickTap_2");
        Assert.Equal("worldboss", Player.SceneName);
        Assert.Contains("goTopBar/lbDia: 500", Game.Screen);
        Assert.Contains("lblUerID: 회원번호 : " + Game.User.Id, Game.Screen);
        Game.Run("send OptionPopup BtnOk", "wait 0.5", "send CoinDataManager BtnDiaShop", "wait 0.5");
        Assert.DoesNotContain("lblUerID", Game.Screen);
        Assert.True(Shown("diaShopPopup"));
        Game.Run("send DiaShopPopup Close", "wait 0.5", "send CoinDataManager BtnSocial", "wait 0.5", "send SocialPopup btnMarket", "wait 3");
        Assert.Equal("Market", Player.SceneName);
    }

    [Fact]
    public void ABoostBoughtInTheShopShowsItsTimeAndIsDeletedWhenItExpires()
    {
        Enter();
        Game.Run("send LobbyManager InAppButton", "wait 4", "send InAppScene BtnBoost", "wait 0.5");
        Assert.Empty(Game.User.InApps);
        StandInStore.ApproveNextPurchase();
        Game.Run("send InAppScene BtnBoost", "wait 0.5");
        Assert.Equal(new[] { "경험치 1일 부스트", "골드 1일 부스트" }, Game.User.InApps.Select(i => i.ItemName));
        // Setting BoughtAt to Now + 10 − 86400 seconds leaves the one-day exp boost 10 seconds to
        // live, while the gold boost keeps nearly a full day.
        Seed(u => u.InApps[0].BoughtAt = Game.Server.Now.AddSeconds(10 - 86400));
        Game.Run("key escape", "wait 4");
        // Only the leading digits are matched, since time passes between the change and the screen
        // read.
        Assert.Contains("goExpBoost/lbExpBoostTime: 00:00:0", Game.Screen);
        Assert.Contains("goGoldBoost/lbGoldBoostTime: 23:59:5", Game.Screen);
        // Eight more seconds on top of the earlier 4 pass the 10-second mark, so the exp boost
        // disappears from both the screen and the server.
        Game.Run("wait 8");
        Assert.DoesNotContain("goExpBoost", Game.Screen);
        Assert.Equal(new[] { "골드 1일 부스트" }, Game.User.InApps.Select(i => i.ItemName));
        Game.Run("send LobbyManager GotoWorldBoss", "wait 3");
        // The gold boost is still stored on the server, yet the world boss screen shows no entry
        // for it.
        Assert.DoesNotContain("goGoldBoost", Game.Screen);
    }

    [Fact]
    public void OptionsSetSoundNoticesAndLogOut()
    {
        Enter();
        // A new user starts with notices and events on.
        Assert.Equal(1, PlayerPrefs.GetInt("NOTICE"));
        Assert.Equal(1, PlayerPrefs.GetInt("EVENT"));
        Game.Run("send CoinDataManager BtnOption", "wait 0.5", "send OptionPopup BtnBGMOff", "send OptionPopup BtnSFXOff",
            "send OptionPopup BtnNotice", "send OptionPopup BtnEvent");
        var sound = GameManager.Instance.bdFramework.soundManager;
        Assert.False(sound.useBGM || sound.useSound);
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { "BGM", "SFX", "NOTICE", "EVENT" }.Select(k => PlayerPrefs.GetInt(k)));
        // Pausing and resuming the app, then turning BGM back on, must leave the music playing.
        Game.Run("send LobbyManager OnApplicationPause true", "send LobbyManager OnApplicationPause false", "send OptionPopup BtnBGMOn");
        Assert.True(sound.isBGMPlaying);
        Game.Run("send OptionPopup help", "wait 0.5");
        Assert.True(Shown("help_1"));
        Game.Run("send Help end", "send CoinDataManager BtnOption", "wait 0.5", "send OptionPopup OnClickLogout", "wait 0.5");
        Assert.Contains("showPopup/Popup/lblText: 로그아웃 하시겠습니까?", Game.Screen);
        Game.Run("send showPopup BtnOk", "wait 3");
        Assert.Equal("IntroScene", Player.SceneName);
        // Logging out deletes the terms agreement, so the next start asks for the terms again.
        Assert.False(PlayerPrefs.HasKey("Accssterms_Check"));
    }

    [Fact]
    public void ACouponGivesItsRewardOnOk()
    {
        Enter();
        Game.Run("send CoinDataManager BtnOption", "wait 0.5", "send OptionPopup OnClickCoupon", "wait 0.5",
            "type lblCoupon WELCOME2017", "send CouponPopup BtnOk", "wait 0.5");
        Assert.Contains("lblText: 쿠폰 등록에 성공했습니다!", Game.Screen);
        // The reward is not credited until the success popup's OK is pressed, so dia is still the
        // starting 500 here.
        Assert.Equal(500, Game.User.Dia);
        Game.Run("send showPopup BtnOk", "wait 1");
        // 500 plus the coupon's 1,000 shows as 1,500 with a thousands separator.
        Assert.Contains("goTopBar/lbDia: 1,500", Game.Screen);
        var user = Game.User;
        Assert.Equal(1500, user.Dia);
        Assert.Equal(2, user.Count(user.Materials, "summons_pack"));
        Assert.Empty(user.InApps);
    }

    [Fact]
    public void CouponAnswersOtherThanSuccessSayWhy()
    {
        // A first user marks ONLYONCE as used, then a second user, the one the tries run as, marks
        // WELCOME2017. This tests a coupon used by someone else apart from one already claimed by
        // this user.
        Enter();
        Seed(u => u.CouponsUsed.Add("ONLYONCE"));
        Enter();
        Seed(u => u.CouponsUsed.Add("WELCOME2017"));
        string Try(string code)
        {
            // Each try closes both the answer popup and the options, so the next try starts from
            // the lobby again.
            return Game.Run("send CoinDataManager BtnOption", "wait 0.5", "send OptionPopup OnClickCoupon", "wait 0.5",
                "type lblCoupon " + code, "send CouponPopup BtnOk", "wait 0.5", "show", "send showPopup BtnOk", "send OptionPopup BtnOk", "wait 0.5");
        }
        Assert.Contains("쿠폰 번호가 일치하지 않습니다.", Try("NOSUCH"));
        Assert.Contains("이미 사용된 쿠폰입니다.", Try("ONLYONCE"));
        Assert.Contains("이미 보상을 받으셨습니다.", Try("WELCOME2017"));
        Assert.Contains("goTopBar/lbDia: 500", Game.Screen);
    }

    [Fact]
    public void AbilityPointsAreSpentAndSavedAndApplyInTheLobby()
    {
        Enter();
        // Out of the new user's 3 points, power gets two and health gets one that is then taken
        // back, which leaves 1 point.
        Game.Run("send AbilityPopup AbilityShow", "wait 0.5", "send AbilityPopup BtnPlus lbPower", "send AbilityPopup BtnPlus lbPower",
            "send AbilityPopup BtnPlus lbHealth", "send AbilityPopup BtnMinus lbHealth");
        string screen = Game.Screen;
        Assert.Contains("ability/lbExtraPoint: 1", screen);
        // Each power level shows as 2, so 2 levels read 4, and the same 4 appears in
        // GameData.ability_power after the lobby reloads.
        Assert.Contains("ability/lbPower: 4", screen);
        Assert.Contains("ability/lbPowerCount: 2", screen);
        Assert.Contains("ability/lbHealth: 0", screen);
        Game.Run("send AbilityPopup BtnOk", "wait 0.5");
        Assert.Equal(new[] { 2, 0, 1 }, new[] { Game.User.Ability.Power, Game.User.Ability.Health, Game.User.Ability.Point });
        // Zeroing this value first proves the reload sets it from the saved levels.
        GameData.ability_power = 0;
        Game.Run("send LobbyManager GotoLoby", "wait 3");
        Assert.Equal(4, GameData.ability_power);
    }

    [Fact]
    public void AbilityLevelsStopAtThirtyAndAtNoPointsAndCancelKeepsThem()
    {
        Enter();
        // With power at 29, one more level reaches the cap of 30 and spends one of the 3 points.
        // Defense then takes the remaining 2, a third plus is refused, and minus on agility at 0
        // does nothing.
        Seed(u => { u.Ability.Power = 29; u.Ability.Point = 3; });
        Reenter();
        Game.Run("send AbilityPopup AbilityShow", "wait 0.5", "send AbilityPopup BtnPlus lbPower", "send AbilityPopup BtnPlus lbPower",
            "send AbilityPopup BtnPlus lbDefense", "send AbilityPopup BtnPlus lbDefense", "send AbilityPopup BtnPlus lbDefense",
            "send AbilityPopup BtnMinus lbAgility");
        string screen = Game.Screen;
        Assert.Contains("ability/lbPowerCount: 30", screen);
        Assert.Contains("ability/lbDefenseCount: 2", screen);
        Assert.Contains("ability/lbAgilityCount: 0", screen);
        Assert.Contains("ability/lbExtraPoint: 0", screen);
        Game.Run("send AbilityPopup BtnCancel", "wait 0.5");
        Assert.DoesNotContain("ability/", Game.Screen);
        // Cancel discards the changes, so the server keeps power at 29.
        Assert.Equal(29, Game.User.Ability.Power);
    }

    [Fact]
    public void HelpPagesLeadIntoTheTutorialOnce()
    {
        Enter();
        Assert.True(Shown("help_1"));
        // Help has 9 pages, and "but" moves one page on while hiding the previous one.
        for (int page = 2; page <= 9; page++)
        {
            Game.Run("send Help but");
            Assert.True(Shown("help_" + page) && !Shown("help_" + (page - 1)));
        }
        // Pressing past page 9 closes help and starts the tutorial, whose 18 steps each have their
        // own button.
        Game.Run("send Help but");
        Assert.False(Shown("help_9"));
        Assert.True(Shown("tuto1"));
        for (int page = 1; page <= 18; page++) Game.Run("send tuto_Mgr tuto" + page + "but");
        Assert.False(Shown("tuto18"));
        Assert.Equal("TutoEND", PlayerPrefs.GetString("Tuto"));
        // Once the tutorial is marked finished, signing in again shows no help.
        Reenter();
        Assert.False(Shown("help_1"));
    }

    [Fact]
    public void DiamondsAreCreditedOnlyForAPaidPurchase()
    {
        Enter();
        // Without approval the Dia_1 purchase leaves the dia at 500.
        Game.Run("send CoinDataManager BtnDiaShop", "wait 0.5", "send DiaShopPopup BtnDia Dia_1", "wait 0.5");
        Assert.Contains("goTopBar/lbDia: 500", Game.Screen);
        StandInStore.ApproveNextPurchase();
        Game.Run("send DiaShopPopup BtnDia Dia_2", "wait 0.5");
        // The approved Dia_2 purchase adds 550 to reach 1,050, and the server logs both the before
        // and after amounts.
        Assert.Contains("goTopBar/lbDia: 1,050", Game.Screen);
        Assert.Equal(1050, Game.User.Dia);
        Assert.Contains(Game.User.Log, l => l.Contains("다이아 구입창\t현재 : 500 / 구입후 : 1050"));
        Game.Run("send DiaShopPopup Close", "send LobbyManager InAppButton", "wait 4", "send InAppScene BtnPackage Package_2", "wait 0.5",
            "send ShopGetPopup BtnCommon");
        StandInStore.ApproveNextPurchase();
        Game.Run("send ShopGetPopup BtnOk", "wait 0.5");
        Assert.Contains("goTopBar/lbGold: 130,000", Game.Screen);
        // Package_2 brings gold to 130,000 and adds 1,200 dia, taking 1,050 to 2,250.
        Assert.Equal(new[] { 130000, 2250 }, new[] { Game.User.Gold, Game.User.Dia });
    }

    [Fact]
    public void TheShopSellsTheRotationCharacterForDiaThenStonesAndSaysWhenDiaIsShort()
    {
        Enter();
        string Buy()
        {
            // Three screen snapshots are taken: after opening, after confirming, and after OK.
            return Game.Run("send InAppScene BtnCharacterPack", "wait 0.5", "show", "send ShopGetPopup BtnCommon", "wait 1", "show",
                "send ShopGetPopup BtnOk", "show", "wait 0.5");
        }
        Game.Run("send LobbyManager InAppButton", "wait 4");
        string screen = Buy();
        Assert.Contains("goList0/lbGoodsName: 검사 리나", screen);
        Assert.Contains("goList2/lbRotName: 검사 리나", screen);
        Assert.NotNull(Game.User.Character("character_012_A_R"));
        // The rotation hero costs 300 dia, so 500 drops to 200.
        Assert.Equal(200, Game.User.Dia);
        Seed(u => u.Dia = 300);
        screen = Buy();
        Assert.Contains("goList6/lbInfo: 이미 보유한 캐릭터입니다. 소환석 40개를 획득 하였습니다.", screen);
        // A second purchase of the owned hero spends the 300 dia and gives 40 stones instead, so
        // the summoner count goes from 20 to 60.
        Assert.Equal(new[] { 0, 60 }, new[] { Game.User.Dia, Game.User.Summoner });
        screen = Game.Run("send ShopGetPopup BtnPopupOK", "wait 0.5", "send InAppScene BtnCharacterPack", "wait 0.5",
            "send ShopGetPopup BtnCommon", "wait 1", "show");
        // At 0 dia the purchase is refused with a message, and the rotation name is not shown.
        Assert.Contains("goList6/lbInfo: 다이아가 부족합니다.", screen);
        Assert.DoesNotContain("lbRotName", screen);
        Game.Run("send ShopGetPopup BtnPopupOK", "wait 0.5");
        Assert.DoesNotContain("shopGetPopup", Game.Screen);
        Assert.Equal(new[] { 0, 60 }, new[] { Game.User.Dia, Game.User.Summoner });
    }

    [Fact]
    public void ASummonPackGivesACharacterAndTwoPiecesAndStonesForOwnedOnesWithANotice()
    {
        Enter();
        // Every character in the table is given to the user, so any hero the pack summons is
        // already owned.
        Seed(u =>
        {
            foreach (Row c in Game.Server.Tables["characters"].Rows)
                if (u.Character(c.Str("code")) == null) u.Characters.Add(new OwnedCharacter { Code = c.Str("code") });
        });
        Game.Run("send LobbyManager InventoryButton", "wait 3", "send Inventory_Manager summons_pack_open 1", "wait 0.5");
        Assert.Contains("lbGoodsInfo: 소환팩 1개 남았습니다.", Game.Screen);
        Game.Run("send ShopGetPopup BtnCommon", "wait 1");
        Assert.Contains("goList1/lbName_2: ", Game.Screen);
        var user = Game.User;
        Assert.Equal(0, user.Count(user.Materials, "summons_pack"));
        // Because the summoned hero is already owned, stones rise above the 20 a new user has.
        Assert.True(user.Summoner > 20);
        // The pack's pieces total 12 in the user's puzzles.
        Assert.Equal(12, user.Puzzles.Sum(p => p.Count));
        Game.Run("send ShopGetPopup BtnOk");
        Assert.Contains("초과된 개수 만큼 자동 분해됩니다. 소환석 ", Game.Screen);
        Game.Run("send ShopGetPopup BtnPopupOK", "wait 0.5");
        Assert.DoesNotContain("shopGetPopup", Game.Screen);
    }
}
