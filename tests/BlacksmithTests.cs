extern alias server;
using System;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J26-J30: the blacksmith: forge, reforge, finish and collect, decompose and sell, rank up.</summary>
public class BlacksmithTests
{
    /// <summary>A new user given what the test needs on the server, gone from the lobby to the blacksmith.</summary>
    static UserState Enter(Action<UserState> give = null)
    {
        // A slice of a fresh GUID gives each test its own user, so no jobs or items carry over
        // between tests.
        Game.EnterLobby("대장" + Guid.NewGuid().ToString("N").Substring(0, 5));
        UserState u = Game.User;
        // Seeding goes under the server's lock because the server serves the game at the same
        // time; it must happen before the blacksmith loads so the screen reads it.
        if (give != null) lock (Game.Server.Sync) give(u);
        Game.Run("send LobbyManager BtnBlackSmith", "wait 5");
        // A wrong scene here means the lobby or the load needed more than the waits allow.
        Assert.Equal("Blacksmith", Player.SceneName);
        return u;
    }

    /// <summary>Back to the lobby and in again: the blacksmith reads the server's state anew.</summary>
    static void Reenter(UserState u, Action<UserState> change)
    {
        lock (Game.Server.Sync) change(u);
        // The change is made before leaving, so the blacksmith fetches the new state when it loads
        // again.
        Game.Run("send BlackSmithScene BtnBack", "wait 4", "send LobbyManager BtnBlackSmith", "wait 5");
    }

    /// <summary>Lets seconds pass in the game and on the server's clock.</summary>
    static void Pass(int seconds)
    {
        // The server's offset moves first so that when the game's wait ends the server also sees
        // the job as finished.
        Game.Server.ClockOffset += TimeSpan.FromSeconds(seconds);
        Game.Run("wait " + seconds);
    }

    /// <summary>The item codes the grid shows, in order (blank cells left out).</summary>
    static string[] Cells()
    {
        // Each grid cell's second child holds the item sprite, whose name is the item code; cells
        // with that child hidden are empty and left out.
        return GameObject.Find("UI/making/grid").transform.Cast<Transform>().Select(c => c.GetChild(1))
            .Where(i => i.gameObject.activeSelf).Select(i => i.GetComponent<UISprite>().spriteName).ToArray();
    }

    static string Popup(string text) { return "popup/Popup/lblText: " + text; }

    /// <summary>
    /// Counts item_m_04, the material forging and decomposing spend and return in these tests.
    /// </summary>
    static int Iron(UserState u) { return u.Count(u.Materials, "item_m_04"); }

    /// <summary>A forging job of the first N sword, started a moment ago.</summary>
    static void Forge()
    {
        // Picks the first recipe and starts making it; the wait lets the server reply before the
        // caller checks state.
        Game.Run("send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnMaking", "wait 2");
    }

    [Fact]
    public void J26_ForgeTheFirstRecipeSpendsGoldAndIronAndRollsItsStats()
    {
        UserState u = Enter();
        // At rank 1 the weapon grid holds exactly these four recipes in this order.
        Assert.Equal(new[] { "weapon_sword_01", "weapon_shield_01", "weapon_staff_01", "weapon_bow_01" }, Cells());
        Game.Run("send Smith_Item(Clone)[1] OnClick");
        string info = Game.Screen;
        Assert.Contains("info/lbTitle: 낡은 검", info);
        // These are the recipe's table stats; the rolled job stats fall within ten percent of
        // them.
        Assert.Contains("info/goWeapon/lbAttack: 최소 8 - 최대 12", info);
        Assert.Contains("info/lbCost: 500", info);
        // Forging the first recipe needs three of one material at rank 1.
        Assert.Contains("info/goStuff/grid/Stuff_Item(Clone)/count: 3", info);
        Game.Run("send BlackSmith_Info BtnMaking", "wait 2");
        Assert.Contains("goMakingOn/lbMakingTitle: 낡은 검", Game.Screen);
        // The 30-second job reads 0:0:2x after the two-second wait.
        Assert.Contains("goMakingOn/lbMakingTime: 0:0:2", Game.Screen);
        SmithJob job = u.Making;
        Assert.Equal(new object[] { "weapon_sword_01", 30, 10f }, new object[] { job.Code, job.TotalTime, job.RankExp });
        // The roll stays within plus or minus ten percent: 8 gives 7.2 to 8.8 and 12 gives 10.8 to
        // 13.2.
        Assert.InRange(job.MinAtk, 7.2f, 8.8f);
        Assert.InRange(job.MaxAtk, 10.8f, 13.2f);
        // 30,000 minus the 500 cost leaves 29,500, and 15 minus 3 leaves 12.
        Assert.Equal(29500, u.Gold);
        Assert.Equal(12, Iron(u));
    }

    [Fact]
    public void J27_ReforgeTakesTheOwnedItemAndRollsFromItsTableStats()
    {
        UserState u = Enter();
        // The reforge tab lists owned items; the first is the sword the new user starts with.
        Game.Run("send btnSmelting_Off OnClick", "send Smith_Item(Clone)[1] OnClick");
        string info = Game.Screen;
        Assert.Contains("info/lbTitle: 낡은 검", info);
        // Reforging costs 400 gold and two of the material, less than forging the same item.
        Assert.Contains("info/lbCost: 400", info);
        Assert.Contains("info/goStuff/grid/Stuff_Item(Clone)/count: 2", info);
        Game.Run("send BlackSmith_Info BtnSmelting", "wait 2");
        Assert.Contains("goSmeltingOn/lbSmeltingTitle: 낡은 검", Game.Screen);
        SmithJob job = u.Smelting;
        // A reforge is worth half the rank exp of a forge: 5 against 10.
        Assert.Equal(new object[] { "weapon_sword_01", 30, 5f }, new object[] { job.Code, job.TotalTime, job.RankExp });
        Assert.InRange(job.MinAtk, 7.2f, 8.8f);
        Assert.InRange(job.MaxAtk, 10.8f, 13.2f);
        Assert.DoesNotContain(u.Weapons, w => w.Code == "weapon_sword_01");
        // The sword is taken away, so the character it was equipped on now has -1 in that weapon
        // slot.
        Assert.Equal("-1", u.Character("character_001_D_N").Weapon1Code);
        // 30,000 - 400 = 29,600 and 15 - 2 = 13.
        Assert.Equal(29600, u.Gold);
        Assert.Equal(13, Iron(u));
    }

    [Fact]
    public void J28_TheTimerFinishesTheJobAndCollectingAddsTheItemAndExp()
    {
        UserState u = Enter();
        Forge();
        // The count is taken after forging starts, since the item is only added when it is
        // collected.
        int weapons = u.Weapons.Count;
        // Thirty seconds is the whole job time, so the timer reaches zero and the job is marked
        // done.
        Pass(30);
        Assert.Contains("goMakingOn/lbMakingTime: 00:00:00", Game.Screen);
        Assert.True(u.Making.Done);
        // Collecting removes the job, adds one weapon at the end of the list and adds the job's 10
        // rank exp.
        Game.Run("send BlackSmith BtnMakingComplete", "wait 2");
        Assert.Null(u.Making);
        Assert.Equal(weapons + 1, u.Weapons.Count);
        Assert.Equal("weapon_sword_01", u.Weapons.Last().Code);
        Assert.Equal(10f, u.SmithExp);
        Assert.Contains("main/lbRankCurrentExp: 10", Game.Screen);
        Assert.DoesNotContain("lbMakingTitle", Game.Screen);
    }

    [Fact]
    public void J29_DecomposeGivesTheRatingsGemAndSellGivesItsPrice()
    {
        UserState u = Enter();
        // The inventory tab's first item is the starting sword; decomposing asks first and names
        // what it gives back.
        Game.Run("send btnInventory_Off OnClick", "send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnDecomposition");
        Assert.Contains(Popup("[ 무기 : [e3d3db]낡은 검[ffffff] ]\\n분해한 아이템은 복구할 수 없습니다.\\n분해하시겠습니까?\\n\\n철광석 x 1"), Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        Assert.Contains(Popup("철광석 1개를 획득하였습니다."), Game.Screen);
        // One more piece of the material: 15 + 1 = 16.
        Assert.Equal(16, Iron(u));
        Assert.DoesNotContain(u.Weapons, w => w.Code == "weapon_sword_01");
        // Once the sword is gone the first inventory cell holds the staff.
        Game.Run("send popup BtnOk", "wait 1", "send Smith_Item(Clone)[1] OnClick");
        Assert.Contains("info/lbTitle: 견습 지팡이", Game.Screen);
        Game.Run("send BlackSmith_Info BtnSell");
        Assert.Contains("판매하시겠습니까?\\n\\n골드 x 720", Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        // Selling adds the quoted 720 to the starting 30,000 and clears the info panel.
        Assert.Equal(30720, u.Gold);
        Assert.DoesNotContain(u.Weapons, w => w.Code == "weapon_staff_01");
        Assert.DoesNotContain("info/lbTitle", Game.Screen);
    }

    [Fact]
    public void J30_RankUpSpendsExpGoldAndIronThenTheTimerRaisesTheRank()
    {
        // 10 exp fills rank 1, and five more of the material bring it to 20, enough for the cost
        // of 10.
        UserState u = Enter(x => { x.SmithExp = 10; x.AddCount(x.Materials, "item_m_04", 5); });
        Game.Run("send BlackSmith BtnRank", "wait 0.5");
        Assert.Contains("rank/Popup/lbGold: 10,000", Game.Screen);
        Assert.Contains("rank/Popup/item_m_04: 10", Game.Screen);
        Game.Run("send RankupPopup BtnRankUp", "wait 1");
        Assert.Equal(10, u.RankJob.TotalTime);
        // Rank-up takes 10,000 gold, 10 of the material and all exp: 30,000 to 20,000 and 20 to
        // 10.
        Assert.Equal(new[] { 20000, 10 }, new[] { u.Gold, Iron(u) });
        Assert.Equal(0f, u.SmithExp);
        Assert.Contains("main/lbRank: 0:0:", Game.Screen);
        // The ten-second rank job ends and the level-up popup lists what rank 2 unlocks.
        Pass(10);
        string popup = Game.Screen;
        Assert.Contains("rank_Level/Popup/lbRecipe: 희귀 무기 레시피", popup);
        Assert.Contains("rank_Level/Popup/lbAbility: 힘찬 풀무질 Lv.1", popup);
        Assert.Contains("rank_Level/Popup/lbSlot_1: 숫돌", popup);
        Assert.Contains("rank_Level/Popup/lbSlot_1_Count: X1", popup);
        Assert.Equal(2, u.SmithLevel);
        Assert.Null(u.RankJob);
        // The rank-up grants two item_m_26.
        Assert.Equal(2, u.Count(u.Materials, "item_m_26"));
        Game.Run("send Rank_LevelUpPopup BtnOK", "wait 0.5");
        Assert.Contains("main/lbRankLevel: 2", Game.Screen);
        Assert.Contains("main/lbSkill_1: 5%", Game.Screen);
        // The recipe grid still works after the popup is closed.
        Game.Run("send Smith_Item(Clone)[1] OnClick");
        Assert.Contains("info/lbTitle: 낡은 검", Game.Screen);
    }

    /// <summary>
    /// At rank 1 the grid shows four weapons; these rows show the weapon count growing with rank
    /// and armour trailing behind.
    /// </summary>
    [Theory]
    [InlineData(2, 7, 2)]
    [InlineData(4, 9, 4)]
    public void RecipesUnlockByRankArmourOneRankLater(int rank, int weapons, int armours)
    {
        Enter(x => x.SmithLevel = rank);
        Assert.Equal(weapons, Cells().Length);
        // Switches the grid to armour recipes before counting again.
        Game.Run("send btnMakingArmor OnClick");
        Assert.Equal(armours, Cells().Length);
    }

    [Fact]
    public void RankCutsMaterialCostsAndTimes()
    {
        // Rank 4 is set directly, with no rank-up job, to compare costs against the rank 1 values
        // in J26 and J27.
        UserState u = Enter(x => x.SmithLevel = 4);
        Game.Run("send Smith_Item(Clone)[1] OnClick");
        // The first recipe's material count drops from three at rank 1 to two.
        Assert.Contains("info/goStuff/grid/Stuff_Item(Clone)/count: 2", Game.Screen);
        Game.Run("send BlackSmith_Info BtnMaking", "wait 2");
        // Forging takes 28 seconds instead of 30 and leaves 15 - 2 = 13.
        Assert.Equal(new[] { 28, 13 }, new[] { u.Making.TotalTime, Iron(u) });
        Game.Run("send btnSmelting_Off OnClick", "send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnSmelting", "wait 2");
        // Reforging also takes 28 seconds and now needs one material: 13 - 1 = 12.
        Assert.Equal(new[] { 28, 12 }, new[] { u.Smelting.TotalTime, Iron(u) });
    }

    [Fact]
    public void ForgingChecksBusyThenGoldThenMaterials()
    {
        // 100 gold and no materials, with no job running, so gold is reported first.
        UserState u = Enter(x => { x.Gold = 100; x.Materials.Clear(); });
        Game.Run("send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnMaking", "wait 0.5");
        Assert.Contains(Popup("골드가 부족합니다."), Game.Screen);
        Game.Run("send popup BtnOk");
        // Enough gold now, so the material check fails next.
        Reenter(u, x => x.Gold = 10000);
        Game.Run("send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnMaking", "wait 0.5");
        Assert.Contains(Popup("재료가 부족합니다."), Game.Screen);
        Game.Run("send popup BtnOk");
        // Gold and materials both fail here, yet a running job is reported instead: busy is
        // checked before either.
        Reenter(u, x => { x.Gold = 0; x.Making = new SmithJob { Type = "weapon", Code = "weapon_sword_01", Rating = "0", TotalTime = 30, StartedAt = Game.Server.Now }; });
        Game.Run("send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnMaking", "wait 0.5");
        Assert.Contains(Popup("이미 제작중인 아이템이 있습니다."), Game.Screen);
        // No failed attempt took gold or material.
        Assert.Equal(new[] { 0, 0 }, new[] { u.Gold, Iron(u) });
    }

    [Fact]
    public void DiaOrASpeedUpItemFinishesAJobEarly()
    {
        // Only one speed-up item, item_m_27, is held and item_m_26 is removed, so the second
        // shorten has none left.
        UserState u = Enter(x => { x.Materials.RemoveAll(m => m.Code == "item_m_26" || m.Code == "item_m_27"); x.AddCount(x.Materials, "item_m_27", 1); });
        Forge();
        Game.Run("send BlackSmith BtnMakingInstant");
        // The forge has about 28 seconds left, which prices at one dia.
        Assert.Contains(Popup("1개의 다이아를 사용하여 완료하겠습니까?"), Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        Assert.Contains("goMakingOn/lbMakingTime: 00:00:00", Game.Screen);
        Assert.True(u.Making.Done);
        // 500 - 1 = 499, and the job is done at once.
        Assert.Equal(499, u.Dia);
        Game.Run("send btnSmelting_Off OnClick", "send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnSmelting", "wait 2");
        Game.Run("send BlackSmith BtnSmeltingShorten", "wait 1");
        Assert.Contains("goSmeltingOn/lbSmeltingTime: 00:00:00", Game.Screen);
        // The item takes 600 seconds off the reforge, more than its 30 seconds, so it finishes at
        // once.
        Assert.Equal(600, u.Smelting.Shortened);
        Assert.Equal(0, u.Count(u.Materials, "item_m_27"));
        // The only item was used on the reforge, so the forge's shorten button finds none.
        Game.Run("send BlackSmith BtnMakingShorten");
        Assert.Contains(Popup("아이템이 없습니다."), Game.Screen);
    }

    [Fact]
    public void CollectingNeedsFewerThan50ReforgedOr99ForgedItemsOfTheType()
    {
        // Each call makes a new finished bow job, so the seed and the later Reenter do not share
        // one object.
        Func<SmithJob> done = () => new SmithJob { Type = "weapon", Code = "weapon_bow_01", Rating = "0", MinAtk = 8, MaxAtk = 14, Done = true };
        UserState u = Enter(x =>
        {
            while (x.Weapons.Count < 50) Game.Server.AddWeapon(x, "weapon_sword_01");
            x.Making = done();
            x.Smelting = done();
        });
        // At 50 weapons the reforge cannot be collected.
        Game.Run("send BlackSmith BtnSmeltingComplete", "wait 1");
        Assert.Contains(Popup("인벤토리 공간이 부족합니다."), Game.Screen);
        // The forge limit is higher, so the forge is collected and the count rises to 51.
        Game.Run("send popup BtnOk", "send BlackSmith BtnMakingComplete", "wait 2");
        Assert.Equal(51, u.Weapons.Count);
        // Filling to 99 reaches the forge limit; the job is left in place when collecting is
        // refused.
        Reenter(u, x => { while (x.Weapons.Count < 99) Game.Server.AddWeapon(x, "weapon_sword_01"); x.Making = done(); });
        Game.Run("send BlackSmith BtnMakingComplete", "wait 1");
        Assert.Contains(Popup("인벤토리 공간이 부족합니다."), Game.Screen);
        Assert.NotNull(u.Making);
    }

    [Fact]
    public void SellPricesGoByRatingAndTwoHandedWeapons()
    {
        // Adds one armour so the armour inventory has a cell to sell.
        UserState u = Enter(x => Game.Server.AddArmor(x, "armor_light_02"));
        Game.Run("send btnInventory_Off OnClick", "send Smith_Item(Clone)[1] OnClick", "send BlackSmith_Info BtnSell");
        // The first inventory weapon sells for 400.
        Assert.Contains("골드 x 400", Game.Screen);
        // The armour tab's third cell is expected to be the seeded armour.
        Game.Run("send popup BtnOk", "wait 1", "send btnInventoryArmor OnClick", "send Smith_Item(Clone)[3] OnClick", "send BlackSmith_Info BtnSell");
        Assert.Contains("[ 방어구 : [5682c3]사냥꾼의 갑옷[ffffff] ]", Game.Screen);
        Assert.Contains("골드 x 1,600", Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        // 30,000 + 400 + 1,600 = 32,000.
        Assert.Equal(32000, u.Gold);
        Assert.DoesNotContain(u.Armors, a => a.Code == "armor_light_02");
    }

    [Fact]
    public void RankUpNeedsExpThenGoldThenMaterials()
    {
        // Exp is zero, gold one short of 10,000 and no materials, so each check can be failed in
        // turn.
        UserState u = Enter(x => { x.Gold = 9999; x.Materials.Clear(); });
        Game.Run("send BlackSmith BtnRank", "wait 0.5");
        // Exp is checked first, before the rank-up popup even opens.
        Assert.Contains(Popup("경험치가 부족합니다. 경험치를 모두 채운 후 시도해주세요."), Game.Screen);
        Game.Run("send popup BtnOk");
        // With exp full, the popup opens and the gold check fails next.
        Reenter(u, x => x.SmithExp = 10);
        Game.Run("send BlackSmith BtnRank", "wait 0.5", "send RankupPopup BtnRankUp", "wait 0.5");
        Assert.Contains(Popup("골드가 부족합니다."), Game.Screen);
        Game.Run("send popup BtnOk", "send RankupPopup Close", "wait 0.5");
        // With 10,000 gold only the materials check is left to fail.
        Reenter(u, x => x.Gold = 10000);
        Game.Run("send BlackSmith BtnRank", "wait 0.5", "send RankupPopup BtnRankUp", "wait 0.5");
        Assert.Contains(Popup("재료가 부족합니다."), Game.Screen);
        // Nothing changed: still rank 1, no rank job and the gold not spent.
        Assert.Equal(new object[] { 1, null, 10000 }, new object[] { u.SmithLevel, u.RankJob, u.Gold });
    }

    [Fact]
    public void DiaRanksUpAtOnceOrFinishesARunningRankUp()
    {
        UserState u = Enter(x => { x.SmithExp = 10; x.AddCount(x.Materials, "item_m_04", 5); x.Dia = 0; });
        // Instant rank-up with zero dia fails before anything is spent.
        Game.Run("send BlackSmith BtnRank", "wait 0.5", "send RankupPopup BtnRankUpInstant", "wait 0.5");
        Assert.Contains(Popup("다이아가 부족합니다."), Game.Screen);
        Game.Run("send popup BtnOk", "send RankupPopup Close", "wait 0.5");
        Reenter(u, x => x.Dia = 500);
        // With 500 dia the rank-up finishes at once for one dia and still takes the 10,000 gold.
        Game.Run("send BlackSmith BtnRank", "wait 0.5", "send RankupPopup BtnRankUpInstant", "wait 1");
        Assert.Contains("rank_Level/Popup/lbRecipe: 희귀 무기 레시피", Game.Screen);
        Assert.Equal(new[] { 2, 499, 20000 }, new[] { u.SmithLevel, u.Dia, u.Gold });
        Game.Run("send Rank_LevelUpPopup BtnOK", "wait 0.5");
        // Seeds exactly what rank 2 to 3 is given here, then starts a timed rank-up.
        Reenter(u, x => { x.SmithExp = 100; x.Gold = 24000; x.AddCount(x.Materials, "item_m_04", 24); x.AddCount(x.Materials, "item_m_05", 10); });
        // With a rank job running the rank button offers to finish it for one dia.
        Game.Run("send BlackSmith BtnRank", "wait 0.5", "send RankupPopup BtnRankUp", "wait 1", "send BlackSmith BtnRank");
        Assert.Contains(Popup("1개의 다이아를 사용하여 완료하겠습니까?"), Game.Screen);
        Game.Run("send popup BtnOk", "wait 1");
        Assert.Contains("rank_Level/Popup/lbRecipe: 희귀 방어구 레시피", Game.Screen);
        // A second dia spent: 499 to 498, at rank 3 with no job left.
        Assert.Equal(new[] { 3, 498 }, new[] { u.SmithLevel, u.Dia });
        Assert.Null(u.RankJob);
    }

    [Fact]
    public void AtTheTopRankTheRankButtonLeavesTheOtherButtonsWorking()
    {
        // Rank 10 is the top rank in this test; pressing the rank button there must not block the
        // recipe grid.
        Enter(x => x.SmithLevel = 10);
        Game.Run("send BlackSmith BtnRank", "send Smith_Item(Clone)[1] OnClick");
        Assert.Contains("info/lbTitle: 낡은 검", Game.Screen);
    }
}
