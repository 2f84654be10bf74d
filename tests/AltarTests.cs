extern alias server;
using System;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J21-J25: the altar: summon from pieces, buy a piece, grade-up, finish, decompose pieces, leave.</summary>
public class AltarTests
{
    /// <summary>A new user given what the test needs on the server, signed in again (the game loads its items at sign-in), at the altar.</summary>
    static UserState Enter(Action<UserState> give)
    {
        // A short slice of a fresh GUID gives each test its own user name, so state seeded by one
        // test cannot leak into another that shares the running game.
        Game.EnterLobby("제단" + Guid.NewGuid().ToString("N").Substring(0, 5));
        UserState u = Game.User;
        // The server runs alongside the game, so the seed is applied under the server's lock;
        // without it a request from the game could read half-changed lists.
        lock (Game.Server.Sync) give(u);
        // The seed only reaches the altar if the game loads it again, so the device is started
        // over and the guest sign-in is repeated before the altar button is pressed.
        Game.Start(Settings.Get("device_id"));
        Game.Run("wait 12", "send IntroManager guestLogin", "wait 6", "send LobbyManager BtnAltar", "wait 4");
        // Failing here means the sign-in or the lobby took longer than the waits, and every later
        // assertion would be reading the wrong scene.
        Assert.Equal("Altar", Player.SceneName);
        return u;
    }

    /// <summary>Back to the lobby and in again: the altar reads the server's state anew.</summary>
    static void Reenter(UserState u, Action<UserState> change)
    {
        // The change is made under the lock first, then the round trip through the lobby makes the
        // altar fetch it; the waits give each scene load time to finish.
        lock (Game.Server.Sync) change(u);
        Game.Run("send AlterMain BtnBack", "wait 4", "send LobbyManager BtnAltar", "wait 4");
    }

    /// <summary>
    /// Adds count copies of each numbered piece, named code_n; for example ("character_001_D_R", 1,
    /// 1, 2) adds one each of character_001_D_R_1 and character_001_D_R_2.
    /// </summary>
    static void Pieces(UserState u, string code, int count, params int[] numbers)
    {
        foreach (int n in numbers) u.AddCount(u.Puzzles, code + "_" + n, count);
    }

    static AltarJob Job(string code, string grant, int seconds, string reward = "character")
    {
        // StartedAt is the server's current time, so a job made here has its full TotalTime left
        // when the game next reads it.
        return new AltarJob { Code = code, Grant = grant, Reward = reward, TotalTime = seconds, StartedAt = Game.Server.Now };
    }

    /// <summary>Lets seconds pass in the game and on the server's clock.</summary>
    static void Pass(int seconds)
    {
        // The offset is moved before the game waits, so by the time the game's timer runs out the
        // server already counts the job as finished.
        Game.Server.ClockOffset += TimeSpan.FromSeconds(seconds);
        Game.Run("wait " + seconds);
    }

    static string Popup(string text) { return "popup/Popup/lblText: " + text; }

    [Fact]
    public void J21_BuyTheMissingPieceThenSummonFromNine()
    {
        // Eight of the nine pieces, with 16 stones and 20,000 gold: exactly enough to buy the
        // ninth piece and then pay for the summon, so both end at zero.
        UserState u = Enter(x => { x.Puzzles.Clear(); Pieces(x, "character_001_D_R", 1, 1, 2, 3, 4, 5, 6, 7, 8); x.Gold = 20000; x.Summoner = 16; });
        // Opens the piece list, picks the tank filter and the second card in it, which is expected
        // to be this character.
        Game.Run("send AlterMain BtnAlterDescomposition", "send btnTank_Off OnClick", "send Alter_Item(Clone)[2] OnClick");
        Assert.Contains("summon/lbName: 기사 레온", Game.Screen);
        // Slot index 8 is the ninth piece, the one not seeded, so it reads zero.
        Assert.Contains("summon/arrCount8: 0", Game.Screen);
        // Pressing the empty slot offers to buy that piece for summon stones instead of pieces.
        Game.Run("send AlterSummon BtnPuzzleSlot arrOutline8 arrPiece8");
        Assert.Contains(Popup("소환석 16개가 소모됩니다. 구매 하시겠습니까?"), Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        Assert.Contains("summon/arrCount8: 1", Game.Screen);
        Assert.Equal(0, u.Summoner);

        // After the piece is bought the nine slots are full and the summon can start.
        Game.Run("send AlterSummon BtnSummon", "wait 2");
        Assert.Contains("goSummonOn/lbSummonName: 기사 레온", Game.Screen);
        // A 3600-second job shows 0:59:5x after the two-second wait; only the prefix is checked
        // because the last digit depends on timing.
        Assert.Contains("goSummonOn/lbSummonTime: 0:59:5", Game.Screen);
        Assert.Equal(new object[] { "character_001_D_R", 3600, "character" }, new object[] { u.SummonJob.Code, u.SummonJob.TotalTime, u.SummonJob.Reward });
        // The summon uses up all nine pieces and all 20,000 gold.
        Assert.Empty(u.Puzzles);
        Assert.Equal(0, u.Gold);
    }

    [Fact]
    public void J22_GradeUpTakesTheCharacterAndStartsTheNextGradesTimer()
    {
        // Any seeded copy is removed first so the user ends up with exactly one, which the
        // grade-up must take away.
        UserState u = Enter(x => { x.Characters.RemoveAll(c => c.Code == "character_012_A_N"); x.Characters.Add(new OwnedCharacter { Code = "character_012_A_N" }); x.Gold = 20000; });
        Game.Run("send AlterMain BtnCharacGrade", "send btnDps_Off OnClick", "send Alter_Item(Clone)[2] OnClick");
        string card = Game.Screen;
        Assert.Contains("grade/lbName: 리나", card);
        // Going from N to R costs 20,000 gold, the whole seeded amount, so the gold check at the
        // end is zero.
        Assert.Contains("grade/lbUpgrade: 20,000", card);
        Assert.Contains("grade/lbPlusAttack: 6", card);
        Game.Run("send AlterUpgrade BtnUpgrade", "wait 0.5");
        Assert.Contains(Popup("캐릭터 등급업 시 동일한 캐릭터가 있다면 자동으로 분해됩니다."), Game.Screen);
        // Confirming the popup starts the job; the next grade's code goes in Grant while the old
        // character is removed at once.
        Game.Run("send popup BtnOk", "wait 2");
        Assert.Contains("goGradeOn/lbGradeName: 리나", Game.Screen);
        Assert.Contains("goGradeOn/lbGradeTime: 0:59:5", Game.Screen);
        Assert.Equal(new object[] { "character_012_A_R", 3600, "character" }, new object[] { u.GradeJob.Grant, u.GradeJob.TotalTime, u.GradeJob.Reward });
        Assert.Null(u.Character("character_012_A_N"));
        Assert.Equal(0, u.Gold);
    }

    [Fact]
    public void J23_FinishByItemThenTimerAndByDia()
    {
        UserState u = Enter(x =>
        {
            // A two-hour grade job and a summon of 3605 seconds: one hour plus five seconds, so
            // that shortening it by an item leaves only a few seconds.
            x.GradeJob = Job("character_012_A_N", "character_012_A_R", 7200);
            x.SummonJob = Job("character_020_S_R", "character_020_S_R", 3605);
            // Removes any existing copies so each shortening item is held exactly once and both
            // are gone after one use.
            x.Materials.RemoveAll(m => m.Code == "item_m_28" || m.Code == "item_m_29");
            x.AddCount(x.Materials, "item_m_28", 1);
            x.AddCount(x.Materials, "item_m_29", 1);
        });
        // Reading the seeded jobs straight from the altar screen confirms the sign-in loaded them.
        Assert.Contains("goGradeOn/lbGradeTime: 1:59:5", Game.Screen);
        // Each shortening press is followed by a wait so the server call returns before the next
        // one; each takes one hour off its job.
        Game.Run("send AlterMain BtnGradeShorten", "wait 0.5", "send AlterMain BtnAlterShorten", "wait 0.5");
        Assert.Contains("goGradeOn/lbGradeTime: 0:59:5", Game.Screen);
        // The summon had 3605 seconds, so after an hour is cut only seconds remain and the display
        // begins 0:0:.
        Assert.Contains("goSummonOn/lbSummonTime: 0:0:", Game.Screen);
        Assert.DoesNotContain(u.Materials, m => m.Code == "item_m_28" || m.Code == "item_m_29");

        // Six seconds covers the five left on the summon, so it completes and the character is
        // granted.
        Pass(6);
        Assert.Contains(Popup("캐릭터의 소환이 완료되었습니다."), Game.Screen);
        Assert.Null(u.SummonJob);
        Assert.NotNull(u.Character("character_020_S_R"));

        // The dia price is computed from the grade job's remaining time with the server's own
        // formula, so the test does not hard-code a value that shifts with timing.
        int dia = u.Dia, cost = GameServer.DiaFor(u.GradeJob.Remain(Game.Server.Now));
        // The completion popup is closed first, then the instant button asks to pay dia for the
        // grade job.
        Game.Run("send popup BtnOk", "wait 0.5", "send AlterMain BtnGradeInstant");
        Assert.Contains(Popup(cost + "개의 다이아를 사용하여 완료하겠습니까?"), Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        Assert.Contains(Popup("캐릭터의 등급업이 완료되었습니다."), Game.Screen);
        Assert.DoesNotContain("lbGradeTime", Game.Screen);
        // Exactly the quoted cost is taken from dia, and finishing removes the timer from the
        // screen.
        Assert.Equal(dia - cost, u.Dia);
        Assert.NotNull(u.Character("character_012_A_R"));
    }

    /// <summary>Also the mend of AlterDecomposition.cs:101: a sum of 1,000 or more no longer throws.</summary>
    [Fact]
    public void J24_DuplicatePiecesBecomeStonesByGrade()
    {
        UserState u = Enter(x =>
        {
            // Starting from no pieces makes the counts on screen depend only on the seed below.
            x.Puzzles.Clear();
            Pieces(x, "character_001_D_L", 17, 1);
            Pieces(x, "character_001_D_U", 2, 1);
            Pieces(x, "character_001_D_R", 3, 2);
            Pieces(x, "character_010_D_N", 2, 1, 2);
        });
        // Whatever stones the new user has are recorded so the gain can be checked as a
        // difference.
        int stones = u.Summoner;
        Game.Run("send AlterMain BtnAlterDescomposition");
        string counts = Game.Screen;
        // Every copy beyond the first is spare: 16 L spares make 1,024 (64 each), two R spares
        // make 8, two N spares make 2, and the one U spare matches the 16 shown; 1,024 + 16 + 8 +
        // 2 = 1,050.
        foreach (string shown in new[] { "lb_L_Count: 16", "lb_L_Sum: 1,024", "lb_H_Sum: 16", "lb_R_Sum: 8", "lb_N_Sum: 2", "lbDecomposition: 1,050" })
            Assert.Contains("decomposition/" + shown, counts);
        // Decomposing asks for confirmation, then turns all spares into stones in one step.
        Game.Run("send AlterDecomposition BtnDecomposition", "send popup BtnOk", "wait 1");
        Assert.Contains(Popup("소환석 1050개를 획득하였습니다."), Game.Screen);
        Assert.Contains("decomposition/lbDecomposition: 0", Game.Screen);
        Assert.Equal(stones + 1050, u.Summoner);
        // One of each piece is kept, so every remaining entry has a count of exactly 1.
        Assert.All(u.Puzzles, p => Assert.Equal(1, p.Count));
    }

    [Fact]
    public void J25_BackKeyClosesThePopupThenGoesUpAViewThenToTheLobby()
    {
        // With no pieces there is nothing to decompose, which is what brings up the popup checked
        // below.
        Enter(x => x.Puzzles.Clear());
        Game.Run("send AlterMain BtnAlterDescomposition", "send Alter_Item(Clone)[1] OnClick");
        Assert.Contains("summon/lbName: 레온", Game.Screen);
        // The first escape closes the character card and leaves the decomposition view open, where
        // the button is pressed.
        Game.Run("key escape", "send AlterDecomposition BtnDecomposition");
        Assert.Contains(Popup("분해할 수 있는 캐릭터 조각이 없습니다!"), Game.Screen);
        // With a popup open, escape closes only the popup and leaves the view behind it as it was.
        Game.Run("key escape", "wait 0.5");
        Assert.DoesNotContain("popup/Popup", Game.Screen);
        Assert.Contains("decomposition/lbDecomposition: 0", Game.Screen);
        // The next escape leaves the decomposition view for the altar's main view.
        Game.Run("key escape");
        Assert.DoesNotContain("decomposition/", Game.Screen);
        // From the main view escape leaves the altar, passing through the loading scene.
        Game.Run("key escape", "wait 0.7");
        Assert.Equal("LoadingScene", Player.SceneName);
        // Returning to the altar and using its back button must land in the lobby, so escape
        // leaves nothing behind that breaks the normal way out.
        Game.Run("wait 3", "send LobbyManager BtnAltar", "wait 4", "send AlterMain BtnBack", "wait 4");
        Assert.Equal("LobbyScene", Player.SceneName);
    }

    [Fact]
    public void SummonChecksBusyThenGoldThenPiecesAndAPieceNeedsStones()
    {
        // Every check is set to fail: a summon already runs, gold is zero, only eight pieces exist
        // and 15 stones are one short of a piece.
        UserState u = Enter(x => { x.Puzzles.Clear(); Pieces(x, "character_001_D_R", 1, 1, 2, 3, 4, 5, 6, 7, 8); x.Gold = 0; x.Summoner = 15; x.SummonJob = Job("character_002_S_N", "character_002_S_N", 3600); });
        // Opens the card, tries to summon, records the screen, then closes the popup and backs out
        // of both views so the next call starts from the altar's main view.
        string Summon()
        {
            Game.Run("send AlterMain BtnAlterDescomposition", "send btnTank_Off OnClick", "send Alter_Item(Clone)[2] OnClick", "send AlterSummon BtnSummon", "wait 0.5");
            string screen = Game.Screen;
            Game.Run("send popup BtnOk", "wait 0.5", "send AlterSummon BtnBack", "send AlterDecomposition BtnBack");
            return screen;
        }
        // The busy check comes before gold, since gold is also zero here.
        Assert.Contains(Popup("이미 소환중인 캐릭터가 있습니다."), Summon());
        // Each Reenter clears one failing condition, so the next call reports the next check in
        // order.
        Reenter(u, x => x.SummonJob = null);
        Assert.Contains(Popup("골드가 부족합니다."), Summon());
        Reenter(u, x => x.Gold = 20000);
        Assert.Contains(Popup("조각이 부족합니다."), Summon());
        // Trying to buy the missing piece with 15 stones against the 16 it costs gives the stones
        // popup.
        Game.Run("send AlterMain BtnAlterDescomposition", "send Alter_Item(Clone)[2] OnClick", "send AlterSummon BtnPuzzleSlot arrOutline8 arrPiece8", "send popup BtnOk", "wait 1");
        Assert.Contains(Popup("소환석이 부족합니다."), Game.Screen);
        // No failed step spent stones or started a job.
        Assert.Equal(15, u.Summoner);
        Assert.Null(u.SummonJob);
    }

    [Fact]
    public void GradeUpChecksBusyThenSelectionThenPartyThenGoldThenMaterials()
    {
        // Gold is zero and a grade job is already running, so the first attempt reports busy; the
        // R character is seeded for the last attempts.
        UserState u = Enter(x => { x.Characters.Add(new OwnedCharacter { Code = "character_009_A_R" }); x.Characters.RemoveAll(c => c.Code == "character_012_A_N"); x.Gold = 0; x.GradeJob = Job("character_012_A_N", "character_012_A_R", 3600); });
        // Resets the filters to the dps list, picks the card at the given position if one is
        // given, presses grade-up, records the screen and backs out.
        string Upgrade(string card)
        {
            Game.Run("send AlterMain BtnCharacGrade", "send btnAll_Off OnClick", "send btnDps_Off OnClick");
            if (card != null) Game.Run("send Alter_Item(Clone)[" + card + "] OnClick");
            Game.Run("send AlterUpgrade BtnUpgrade", "wait 0.5");
            string screen = Game.Screen;
            Game.Run("send popup BtnOk", "wait 0.5", "send AlterUpgrade BtnBack");
            return screen;
        }
        // Busy is reported before selection and gold.
        Assert.Contains(Popup("이미 진행 중인 캐릭터가 있습니다."), Upgrade("2"));
        Reenter(u, x => x.GradeJob = null);
        // With no card picked the selection check fails next.
        Assert.Contains(Popup("캐릭터를 선택해주세요."), Upgrade(null));
        // The first card is a character placed in the party, which cannot be graded up.
        Assert.Contains(Popup("진형 배치 중인 캐릭터입니다."), Upgrade("1"));
        Assert.Contains(Popup("골드가 부족합니다."), Upgrade("2"));
        // 80,000 gold is enough for this character's grade-up, so materials are the only check
        // left to fail.
        Reenter(u, x => x.Gold = 80000);
        string screen2 = Upgrade("2");
        Assert.Contains(Popup("재료가 부족합니다."), screen2);
        Assert.Contains("grade/lbUpgrade: 80,000", screen2);
        // The three material slots need 16, 4 and 1 of their items; none are seeded, so the
        // materials check fails and no job starts.
        foreach (string cost in new[] { "slot0/Child1: 16", "slot1/Child1: 4", "slot2/Child1: 1" }) Assert.Contains("grade/arrStuff_" + cost, screen2);
        Assert.Null(u.GradeJob);
    }

    /// <summary>The mend of AlterUpgrade.cs:481: U to L takes 259200 seconds (three days), not thirty.</summary>
    [Fact]
    public void UpToLegendCostsGoldAndThreeOfEachEssenceAndTakesThreeDays()
    {
        // Exactly the gold and three each of the four materials, so everything is spent by the
        // grade-up.
        UserState u = Enter(x =>
        {
            x.Characters.Add(new OwnedCharacter { Code = "character_001_D_U" });
            x.Gold = 320000;
            foreach (string m in new[] { "item_m_07", "item_m_14", "item_m_15", "item_m_16" }) x.AddCount(x.Materials, m, 3);
        });
        Game.Run("send AlterMain BtnCharacGrade", "send btnTank_Off OnClick", "send Alter_Item(Clone)[2] OnClick");
        Assert.Contains("grade/lbUpgrade: 320,000", Game.Screen);
        Game.Run("send AlterUpgrade BtnUpgrade", "wait 0.5", "send popup BtnOk", "wait 2");
        // 259,200 seconds is 72 hours; after the two-second wait the display reads 71:59:5x.
        Assert.Contains("goGradeOn/lbGradeTime: 71:59:5", Game.Screen);
        Assert.Equal(259200, u.GradeJob.TotalTime);
        Assert.Equal(0, u.Gold);
        // All four materials are used up to the last one.
        Assert.DoesNotContain(u.Materials, m => new[] { "item_m_07", "item_m_14", "item_m_15", "item_m_16" }.Contains(m.Code));
    }

    [Fact]
    public void AnOwnedCharacterComesAsStonesFromASummonOrAGradeUp()
    {
        UserState u = Enter(x =>
        {
            // Pieces two to nine are added for a character the user also owns, so the summon gives
            // stones instead of a second copy.
            Pieces(x, "character_010_D_N", 1, 2, 3, 4, 5, 6, 7, 8, 9);
            x.Characters.Add(new OwnedCharacter { Code = "character_010_D_N" });
            x.Characters.RemoveAll(c => c.Code == "character_012_A_N");
            // The N character is seeded once and its R grade is already owned, so grading up gives
            // stones too.
            x.Characters.Add(new OwnedCharacter { Code = "character_012_A_N" });
            x.Characters.Add(new OwnedCharacter { Code = "character_012_A_R" });
            x.Gold = 25000;
        });
        int stones = u.Summoner;
        Game.Run("send AlterMain BtnAlterDescomposition", "send Alter_Item(Clone)[1] OnClick", "send AlterSummon BtnSummon", "wait 0.5");
        Assert.Contains(Popup("이미 보유한 캐릭터입니다. 소환 시 소환석으로 변환됩니다"), Game.Screen);
        Game.Run("send popup BtnOk", "wait 2");
        // An owned character's summon gives 10 stones, held in Reward as text, and takes only five
        // seconds.
        Assert.Equal(new object[] { "10", 5 }, new object[] { u.SummonJob.Reward, u.SummonJob.TotalTime });
        // Five seconds ends that job and the stones are paid out.
        Pass(5);
        Assert.Contains(Popup("소환석 10개를 획득하였습니다."), Game.Screen);

        Game.Run("send popup BtnOk", "wait 0.5", "send AlterMain BtnCharacGrade", "send btnDps_Off OnClick", "send Alter_Item(Clone)[2] OnClick", "send AlterUpgrade BtnUpgrade", "wait 0.5");
        Assert.Contains(Popup("등급업 시 획득하는 캐릭터가 이미 보유한 캐릭터 입니다."), Game.Screen);
        Game.Run("send popup BtnOk", "wait 2");
        // A grade-up into an owned character gives 40 stones and runs 1800 seconds; it is then
        // finished at once with dia.
        Assert.Equal(new object[] { "40", 1800 }, new object[] { u.GradeJob.Reward, u.GradeJob.TotalTime });
        Game.Run("send AlterMain BtnGradeInstant", "send popup BtnOk", "wait 1");
        Assert.Contains(Popup("소환석 40개를 획득하였습니다."), Game.Screen);
        // 10 from the summon plus 40 from the grade-up is 50, and the N character is still taken.
        Assert.Equal(stones + 50, u.Summoner);
        Assert.Null(u.Character("character_012_A_N"));
    }

    [Fact]
    public void FinishingEarlyNeedsAnItemOrEnoughDia()
    {
        // No hour item and zero dia, so both ways to finish early fail and the job stays.
        UserState u = Enter(x => { x.GradeJob = Job("character_012_A_N", "character_012_A_R", 3600); x.Materials.RemoveAll(m => m.Code == "item_m_28"); x.Dia = 0; });
        Game.Run("send AlterMain BtnGradeShorten", "wait 0.5");
        Assert.Contains(Popup("아이템이 없습니다."), Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5", "send AlterMain BtnGradeInstant", "send popup BtnOk", "wait 1");
        Assert.Contains(Popup("다이아가 부족합니다."), Game.Screen);
        Assert.NotNull(u.GradeJob);
    }
}
