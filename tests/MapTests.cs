extern alias server;
using System;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J15-J16: the world map, the stage page and the party.</summary>
public class MapTests
{
    /// <summary>A new user in the lobby, with these friends (nickname, seconds of rest left) made on the server.</summary>
    static UserState Lobby(params object[] friends)
    {
        // Game.Serial is appended to the fixed prefix to build this test's nickname; Game.User
        // then holds the user this call just entered with.
        Game.EnterLobby("지도" + Game.Serial);
        UserState u = Game.User;
        lock (Game.Server.Sync)
        {
            // The world is seeded before any lookup, so FindUserByNick can find the seeded
            // nicknames passed in.
            Game.Server.SeedWorld();
            // friends is a flat list of pairs, nickname then rest seconds, so the loop steps by
            // two. Lobby("a", 5) adds one friend row; an odd count would read past the end at
            // friends[i + 1].
            for (int i = 0; i < friends.Length; i += 2)
            {
                // The rest value must be a boxed int; the cast throws for any other type.
                int rest = (int)friends[i + 1];
                // A positive rest gives Use 1 and ResetAt rest seconds from server Now. Rest 0
                // gives Use 0 and ResetAt equal to Now, which is a friend that can be picked at
                // once.
                u.Friends.Add(new Friend { FriendId = Game.Server.FindUserByNick((string)friends[i]).Id, Type = "Friend",
                    Use = rest > 0 ? 1 : 0, ResetAt = Game.Server.Now.AddSeconds(rest) });
            }
        }
        return u;
    }

    /// <summary>World map, episode 1, the stage popup of 1-1, then the party page.</summary>
    static void PartyPage()
    {
        // Each wait lets the page change before the next command is sent to an object on that
        // page.
        Game.Run("send LobbyManager NextPage", "wait 1", "send MapControl TouchMap Episode_0", "wait 1",
            "send MapControl OnclickedStage Stage_0", "wait 1", "send MapControl StageInfoButtons Next_Button", "wait 1");
    }

    /// <summary>What NGUI sends a button on a tap: press, release, click.</summary>
    static void Tap(string name)
    {
        // The trailing wait gives the tap's response time to play out before the next command.
        Game.Run("send " + name + " OnPress true", "send " + name + " OnPress false", "send " + name + " OnClick", "wait 0.2");
    }

    static string[] Sprites(string grid)
    {
        // For each child of the grid, the name of its first sprite and the name of its second
        // sprite are joined with a slash, and inactive sprites are counted too. An empty second
        // name gives "item_m_04/". A child without StageItemCtrl, or with fewer than two sprites,
        // throws.
        return GameObject.Find(grid).transform.Cast<Transform>().Select(t => t.GetComponent<StageItemCtrl>())
            .Select(c => c.GetComponentsInChildren<UISprite>(true)[0].spriteName + "/" + c.GetComponentsInChildren<UISprite>(true)[1].spriteName).ToArray();
    }

    [Fact]
    public void J15_PickStage11_SeeItsRewardsAndMonsters_TakeAnItemAndAFriend_GoToBattle()
    {
        Lobby("달빛궁수", 0);
        Game.Run("send LobbyManager NextPage", "wait 1", "send MapControl TouchMap Episode_0", "wait 1",
            "send MapControl OnclickedStage Stage_0", "wait 1");
        Assert.Contains("StageInfo/Episode: 에피소드 1-1", Game.Screen);
        Assert.Contains("StageInfo/Story: 론디니움 왕국 변방", Game.Screen);
        Assert.Equal(new[] { "item_m_04/", "item_m_04/" }, Sprites("ItemGrid"));
        Assert.Equal(new[] { "m0001/normal_ilne" }, Sprites("MonsterGrid"));

        // Next_Button on the stage popup opens the party page, where the item and friend lists
        // are.
        Game.Run("send MapControl StageInfoButtons Next_Button", "wait 1", "send Item(Clone) OnClickInvenItem");
        Assert.Contains("Item_Name: 회복 물약", Game.Screen);
        Game.Run("send Okay_Button OnClick", "send Friend(Clone) OnClickFriendItem");
        Assert.Contains("FriendInfos0: 달빛궁수", Game.Screen);
        Assert.Contains("UseLabel: 선택됨", Game.Screen);
        // The item and friend picks land in static Constants fields; the friend's code ends in _R,
        // unlike the _N codes of party members.
        Assert.Equal("item_m_17", Constants.UseItemCode);
        Assert.Equal("character_009_A_R", Constants.FriendData_CharCode);

        // Six seconds covers the load of the battle scene.
        Game.Run("send MapControl StageInfoButtons Next_Button", "wait 6");
        Assert.Equal("GameScene", Player.SceneName);
        // The stage objects are named from 0 (Episode_0, Stage_0), but the stored episode and
        // stage count from 1.
        Assert.Equal(1, ServerData.NowMyEpisode);
        Assert.Equal(1, ServerData.NowMyStage);
    }

    [Fact]
    public void J16_ArrangeTheParty_SaveIt_AndGoOnWithoutAPrompt()
    {
        UserState u = Lobby();
        PartyPage();
        // Tapping Slot2 and then Slot4 moves the second member, and the save below is checked on
        // both sides: the server's PartyPos shows 4 in the middle place, and the client's
        // party2_pos shows 4.
        Tap("Slot2");
        Tap("Slot4");
        Game.Run("send CharStageinfoMgr BtnBatchSave", "wait 1");
        Assert.Contains("OneButton_Label: 진영배치가 저장되었습니다.", Game.Screen);
        Assert.Equal(new[] { "character_001_D_N", "character_009_A_N", "character_002_S_N" }, u.Party);
        Assert.Equal(new[] { 0, 4, 2 }, u.PartyPos);
        Assert.Equal(4, ServerData.party2_pos);

        Game.Run("send Okay_Button OnClick", "send MapControl StageInfoButtons Next_Button", "wait 6");
        Assert.Equal("GameScene", Player.SceneName);
        var notes = UnityEngine.Object.FindObjectOfType<NewNotManager>();
        // The lambda looks for a note whose sprite starts with 009_A in the current center notes
        // and in the reserved ones. The loop below polls it up to 100 times at 0.1 s, about 10 s
        // of battle.
        Func<bool> kyleSkill = () => notes.Center_Note.Concat(notes.Reservation_Center_Note).Any(n => n.NoteImg.spriteName.StartsWith("009_A"));
        for (int i = 0; i < 100 && !kyleSkill(); i++) Game.Run("wait 0.1");
        Assert.True(kyleSkill());
        // Up to 40 fight rounds are run until the fever label shows on C_5. The cutscene then has
        // to load the skeleton of the member moved to that place.
        for (int i = 0; i < 40 && !Game.Screen.Contains("Heroes/C_5/Fever_Label: FEVER"); i++) BattleTests.Fight(1, false);
        Game.Run("send NewGameSceneMgr UseFeverButton C_5", "wait 0.1");
        Assert.True(NewGameSceneMgr.instance._CharCutobj.activeSelf);
        Assert.Equal("character_009_A_N_SkeletonData", UnityEngine.Object.FindObjectOfType<CutSceneManager>()
            .GetComponentInChildren<Spine.Unity.SkeletonAnimation>().skeletonDataAsset.name);
    }

    [Theory]
    [InlineData("0_2", 0, 2)]
    [InlineData("1_0", 1, 0)]
    public void EpisodesAndStagesOpenUpToTheStoredMaxEpStage(string max, int episode, int stage)
    {
        UserState u = Lobby();
        // MaxEpStage is set before the restart, so the fresh sign-in loads it. "0_2" opens episode
        // 0 with stages 0 and 1 cleared and stage 2 current. "1_0" opens episodes 0 and 1 with
        // stage 0 of episode 1 current.
        lock (Game.Server.Sync) u.MaxEpStage = max;
        Game.Start(u.DeviceId);
        Game.SignInAsGuest();
        Game.Run("wait 6");
        MapControl map = GameObject.Find("MapControl").GetComponent<MapControl>();
        // Only episodes up to the stored one take touches; each episode past it shows its Lock
        // child.
        for (int e = 0; e < 3; e++)
        {
            Transform ep = map.WorldMapRoot.transform.Find("Episode/Episode_" + e);
            Assert.Equal(e <= episode, ep.GetComponent<BoxCollider2D>().enabled);
            if (e > episode) Assert.True(ep.Find("Lock").gameObject.activeSelf);
        }
        // The result lists, joined by spaces, which of Clear, Nowstage and Lock are active under
        // the stage, so "Clear" means that child alone is active.
        Func<int, int, string> state = (e, s) => string.Join(" ", new[] { "Clear", "Nowstage", "Lock" }
            .Where(n => map._MapepisodeRoot.transform.Find("MapEp_" + e + "/Stage_" + s + "/" + n).gameObject.activeSelf));
        for (int s = 0; s < stage; s++) Assert.Equal("Clear", state(episode, s));
        Assert.Equal("Nowstage", state(episode, stage));
        // Once episode 1 is open, stage 34 of episode 0 must show Clear.
        if (episode > 0) Assert.Equal("Clear", state(0, 34));
    }

    [Fact]
    public void ARestingFriendHelperCannotBeChosenUntilItsRestEnds()
    {
        UserState u = Lobby("철벽수호자", 5);
        PartyPage();
        Game.Run("send Friend(Clone) OnClickFriendItem");
        // A friend resting for 5 s shows a countdown and is not selected. Depending on elapsed
        // time the label reads 3 or 4 seconds.
        Assert.Matches("UseLabel: 00:00:0[34]", Game.Screen);
        Game.Run("wait 5");
        Assert.Contains("UseLabel: 사용가능", Game.Screen);
        // Once the rest ends, the server's Use count for that friend is back to 0, so the next
        // click selects it.
        lock (Game.Server.Sync) Assert.Equal(0, u.Friends[0].Use);
        Game.Run("send Friend(Clone) OnClickFriendItem");
        Assert.Contains("UseLabel: 선택됨", Game.Screen);
        Assert.Equal("character_001_D_R", Constants.FriendData_CharCode);
    }

    [Fact]
    public void PartyOfAtMostThree_NotEmpty_AndAnUnsavedOneAsksThenGoesOnWithTheSavedParty()
    {
        UserState u = Lobby();
        // The extra character is added before the party page is built, so it appears in the
        // character list.
        lock (Game.Server.Sync) u.Characters.Add(new OwnedCharacter { Code = "character_010_D_N" });
        PartyPage();
        Tap("character_010_D_N");
        Tap("Slot3");
        // After these taps no character is placed, so the save is refused and the server party
        // keeps its earlier three.
        foreach (string slot in new[] { "Slot3", "Slot3", "Slot1", "Slot1", "Slot2", "Slot2" }) Tap(slot);
        Game.Run("send CharStageinfoMgr BtnBatchSave");
        Assert.Contains("OneButton_Label: 캐릭터를 배치해주세요.", Game.Screen);
        // An unsaved change makes Next ask first with a two-button popup; Okay goes on to battle
        // with the saved party, not the emptied one.
        Game.Run("send PopUpManager HidePopup", "send MapControl StageInfoButtons Next_Button");
        Assert.Contains("TwoButton_Label: 진영배치가 저장되지 않았습니다.", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 6");
        Assert.Equal("GameScene", Player.SceneName);
        Assert.Equal(new[] { "character_001_D_N", "character_002_S_N", "character_009_A_N" }, u.Party);
        Assert.Equal("character_009_A_N", ServerData.party3);
    }
}
