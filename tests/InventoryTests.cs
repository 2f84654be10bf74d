/*
 * These tests drive the bag and hero scenes. Enter registers a fresh lobby user, applies the
 * test's setup to that user's server state under Sync, and only then presses the lobby button that
 * opens the scene. The Tiles and Cards helpers read the shown order from the grids' children, and
 * Count reads material counts back from the server. Several expectations assume the stock a new
 * user starts with: four weapons, two light armours, four heroes and a party, and some materials.
 * Those items appear alongside whatever the setup adds.
 */
extern alias server;
using System;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J31-J34: the bag (browse, info, decompose, sell, summon pack) and the heroes (browse, details, equip, leader, decompose).</summary>
public class InventoryTests
{
    /// <summary>A new user in the lobby, given what setup adds on the server, then taken to a scene by a lobby button.</summary>
    static void Enter(string button, Action<UserState> setup)
    {
        // Each call makes a new device and nickname, so a test can call Enter twice and get two
        // independent users.
        Game.EnterLobby("가방" + Game.Serial);
        // The setup runs before the scene opens, so the scene loads with the added items already
        // on the server.
        lock (Game.Server.Sync) setup(Game.User);
        Game.Run("send LobbyManager " + button, "wait 3");
    }

    /// <summary>
    /// The "weapon" prefix picks the weapon list and anything else goes to armour. The returned
    /// server id is passed to Item_Click_But, which takes it as the name of the tile to click.
    /// </summary>
    static int Item(UserState u, string code) { return code.StartsWith("weapon") ? Game.Server.AddWeapon(u, code).Id : Game.Server.AddArmor(u, code).Id; }

    /// <summary>
    /// The hero is given only a code, and it is appended to the user's list. Callers must hold
    /// Sync, which Enter's setup does.
    /// </summary>
    static OwnedCharacter Hero(UserState u, string code)
    {
        var hero = new OwnedCharacter { Code = code };
        u.Characters.Add(hero);
        return hero;
    }

    /// <summary>
    /// The grid's children are read in transform order, which is the order shown on screen. If the
    /// grid is not in the scene, GameObject.Find returns null and the call throws.
    /// </summary>
    static T[] Children<T>(string grid, Func<Transform, T> what)
    {
        Transform t = GameObject.Find(grid).transform;
        return Enumerable.Range(0, t.childCount).Select(i => what(t.GetChild(i))).ToArray();
    }

    static string[] Tiles() { return Children("Inventory_Grid", t => t.Find("Item").GetComponent<UISprite>().spriteName); }

    static string[] Cards() { return Children("Card_Grid", t => t.Find("Code_Label").GetComponent<UILabel>().text); }

    /// <summary>
    /// Game.User takes the same Sync lock again on this thread, which Monitor allows.
    /// </summary>
    static int Count(string material) { lock (Game.Server.Sync) return Game.User.Count(Game.User.Materials, material); }

    /// <summary>
    /// Clicks the object named Character_Card(Clone), the name the cards carry. The tests treat the
    /// card it reaches as the first card of the current grid.
    /// </summary>
    const string FirstCard = "send Character_Button Character_Card_Click_But Character_Card(Clone)";

    [Fact]
    public void J31_TheBagListsWeaponsArmourAndMaterialsWithCountsOrderAndInfo()
    {
        // Filled in by the setup closure, so it only holds the id after Enter returns.
        int legend = 0;
        Enter("InventoryButton", u =>
        {
            Item(u, "weapon_sword_02");
            legend = Item(u, "weapon_sword_04");
            // Inserting at index 0 puts this material first, which is why item_m_05 leads the
            // materials tab below.
            u.Materials.Insert(0, new Counted { Code = "item_m_05", Count = 2 });
        });
        Assert.Equal("Inventory", Player.SceneName);
        // The count is 6 because the four starting weapons are joined by the two added ones.
        Assert.Contains("count_label: 6/99", Game.Screen);
        // The default order puts the highest grade first (sword_04, then sword_02) ahead of the
        // starting grade-01 weapons. Ranking_up_but reverses this to ascending grade.
        Assert.Equal(new[] { "weapon_sword_04", "weapon_sword_02", "weapon_sword_01", "weapon_staff_01", "weapon_bow_01", "weapon_shield_01" }, Tiles());
        Game.Run("send Inventory_Manager Ranking_up_but", "wait 0.5");
        Assert.Equal(new[] { "weapon_sword_01", "weapon_staff_01", "weapon_bow_01", "weapon_shield_01", "weapon_sword_02", "weapon_sword_04" }, Tiles());

        Game.Run("send Inventory_Manager Item_Click_But " + legend, "send Inventory_Manager info_but", "wait 0.5");
        Assert.Contains("weaponName_Label: 전설의 검", Game.Screen);
        Assert.Contains("MinMax_Label: 최소 40 ~  최대 52", Game.Screen);
        // Escape closes the info panel, and the grid stays open.
        Game.Run("key escape", "wait 0.5");
        Assert.DoesNotContain("weaponName_Label", Game.Screen);

        Game.Run("send Inventory_Manager gotoArmor", "wait 0.5");
        // The armour tab counts only the two starting light armours.
        Assert.Contains("count_label: 2/99", Game.Screen);
        Assert.Equal(new[] { "armor_light_01", "armor_light_01" }, Tiles());

        // The first material tile is item_m_05, the one inserted in setup, so its info shows a
        // count of 2.
        Game.Run("send Inventory_Manager gotoMeterial", "wait 0.5", "send Inventory_Manager Item_Click_But Inventory_Item(Clone)", "send Inventory_Manager info_but", "wait 0.5");
        Assert.Equal(new[] { "item_m_05", "item_m_04", "item_m_17", "summons_pack", "item_m_26", "item_m_27", "item_m_28", "item_m_29" }, Tiles());
        string screen = Game.Screen;
        // The materials tab hides the capacity counter.
        Assert.DoesNotContain("count_label", screen);
        Assert.Contains("materiaName_label: [97BDF9]마법 가루", screen);
        Assert.Contains("materiaCount_label: 소지갯수 : 2", screen);
    }

    [Fact]
    public void J32_DecomposingAndSellingChangeTheBagAndASummonPackOpensFromIt()
    {
        int sword = 0, armour = 0;
        Enter("InventoryButton", u => { sword = Item(u, "weapon_sword_02"); armour = Item(u, "armor_heavy_02"); });
        Game.Run("send Inventory_Manager Item_Click_But " + sword, "send Inventory_Manager deco_but");
        // The \n sequences are literal backslash-n in the label text. Decomposing a grade-02 sword
        // offers one item_m_05.
        Assert.Contains("TwoButton_Label: [ 무기 : [5682c3]강철 검[ffffff] ]\\n분해한 아이템은 복구할 수 없습니다.\\n분해하시겠습니까?\\n\\n마법가루 x 1", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 1");
        // Five weapons drop to 4 once the sword is gone, and the server has both removed it and
        // credited the gem.
        Assert.Contains("count_label: 4/99", Game.Screen);
        Assert.Equal(1, Count("item_m_05"));
        Assert.DoesNotContain(Game.User.Weapons, w => w.Id == sword);

        int gold = Game.User.Gold;
        Game.Run("send Inventory_Manager gotoArmor", "wait 0.5", "send Inventory_Manager Item_Click_But " + armour, "send Inventory_Manager sale_but");
        // The price of a grade-02 armour is 1600, the same as a grade-02 sword in the price test
        // below.
        Assert.Contains("판매하시겠습니까?\\n\\n골드 x 1600", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 1");
        // Three armours (the two starting ones plus heavy_02) drop to 2 after the sale.
        Assert.Contains("count_label: 2/99", Game.Screen);
        Assert.Equal(gold + 1600, Game.User.Gold);
        Game.Run("send Inventory_Manager Item_Click_But " + Game.User.Armors.Last().Id, "send Inventory_Manager deco_but", "send Okay_Button OnClick", "wait 1");
        // The starting hero character_001_D_N still reports armor_light_01 after the last listed
        // armour is decomposed.
        Assert.Equal("armor_light_01", Game.User.Character("character_001_D_N").ArmorCode);

        int heroes = Game.User.Characters.Count, stones = Game.User.Summoner;
        // The single starting summon pack is opened from the materials tab, and the popup's count
        // line appears before the pack is used.
        Game.Run("send Inventory_Manager gotoMeterial", "wait 0.5", "send Inventory_Manager summons_pack_open 1", "wait 0.5");
        Assert.Contains("lbGoodsInfo: 소환팩 1개 남았습니다.", Game.Screen);
        Game.Run("send ShopGetPopup BtnCommon", "wait 2");
        Assert.Equal(0, Count("summons_pack"));
        Assert.DoesNotContain("summons_pack", Tiles());
        // A summoned hero that is already owned turns into summon stones instead, so either
        // outcome passes.
        Assert.True(Game.User.Characters.Count == heroes + 1 || Game.User.Summoner > stones);
        // The result popup names one row of the characters table, without caring which one.
        Assert.Contains(Game.Server.Tables["characters"].Rows, r => Game.Screen.Contains("lbName: " + r.Str("name")));
    }

    [Fact]
    public void J33_HeroesShowByRoleOwnedFirstWithDetailsGearAndSkills()
    {
        // The hero gets a sword in slot 1 before the scene opens, so the card list and the info
        // panel both see it.
        Enter("CharButton", u => GameServer.Equip(Hero(u, "character_010_D_R"), Game.Server.AddWeapon(u, "weapon_sword_02"), 1));
        Assert.Equal("Character", Player.SceneName);
        // Owned heroes come first, with the added R hero ahead of the starting N heroes.
        Assert.Equal(new[] { "character_010_D_R", "character_001_D_N", "character_002_S_N", "character_009_A_N" }, Cards().Take(4));
        // The grid shows every character in the table, owned or not.
        Assert.Equal(Game.Server.Tables["characters"].Rows.Count, Cards().Length);
        // Five owned heroes (the four starting ones plus the added one) have their triggers
        // enabled, while the sixth card, an unowned one, does not.
        Assert.Equal(new[] { true, true, true, true, true, false }, Children("Card_Grid", t => t.GetComponent<SubEventTrigger>().enabled).Take(6));
        Assert.Contains("char_name: 전사 브론", Game.Screen);

        Game.Run("send Character_Button But_Supporter Top4", "wait 2");
        Assert.Equal("character_002_S_N", Cards()[0]);
        // The third underscore field of a code is the role letter, and the supporter filter leaves
        // only S.
        Assert.All(Cards(), c => Assert.Equal("S", c.Split('_')[2]));

        Game.Run("send Character_Button But_ALL Top1", "wait 2", FirstCard, "send Character_Button Character_Card_Information_But", "wait 1");
        string screen = Game.Screen;
        Assert.DoesNotContain("char_name", screen);
        Assert.Contains("name_label: [5682c3]전사 브론", screen);
        Assert.Contains("lv_label: Lv.1", screen);
        // The (+4) is the power bonus from the equipped weapon_sword_02.
        Assert.Matches(@"power_label: \[ffb445\]\d+\[0B871AFF\]\(\+4\)", screen);

        Game.Run("send Character_Information skillInfoBtn", "wait 0.5");
        screen = Game.Screen;
        // Every skill row for this hero is listed by name except the two type1 values excluded
        // here; for those, the name must be absent.
        foreach (Row skill in Game.Server.Tables["skills"].Rows.Where(r => r.Str("code") == "character_010_D_R"))
            Assert.Equal(skill.Str("type1") != "평타2" && skill.Str("type1") != "평타3", screen.Contains("/Name: " + skill.Str("skill_name") + "\n"));
        Assert.Contains("skillSlot3/Type: 궁극기", screen);

        Game.Run("key escape", "wait 0.5", "send Character_Information weaponInfoBtn", "wait 0.5");
        Assert.DoesNotContain("skillSlot", Game.Screen);
        Assert.Contains("weaponName_Label: 강철 검", Game.Screen);
        // The weapon panel shows the sword's 14 to 20 range, and the 14 is the MinAtk checked in
        // the equip test.
        Assert.Contains("MinMax_Label: 최소 14 ~  최대 20", Game.Screen);
        // The first escape closes the weapon panel and the second the info page, which brings back
        // the card list.
        Game.Run("key escape", "wait 0.5", "key escape", "wait 0.5");
        Assert.Contains("char_name: 전사 브론", Game.Screen);
    }

    [Fact]
    public void J34_EquippingSettingTheLeaderAndDecomposingAHeroIntoStones()
    {
        int sword = 0;
        Enter("CharButton", u => { Hero(u, "character_010_D_R"); Hero(u, "character_012_A_R"); sword = Item(u, "weapon_sword_02"); });
        // The equip path runs through the hero's info page, its inventory, a click on the sword by
        // id, and then Item_Add_But, which asks for confirmation.
        Game.Run(FirstCard, "send Character_Button Character_Card_Information_But", "wait 1", "send Character_Button Inventory_But", "wait 0.5",
            "send Character_Button Item_Click_But " + sword, "send Character_Button Item_Add_But");
        Assert.Contains("TwoButton_Label: 현재 장비를 장착하시겠습니까?", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 1");
        OwnedCharacter bron = Game.User.Character("character_010_D_R");
        Assert.Equal("weapon_sword_02", bron.Weapon1Code);
        // After the equip the server's stats include the sword's minimum attack of 14.
        Assert.Equal(14, bron.MinAtk);
        Assert.Matches(@"power_label: \[ffb445\]\d+\[0B871AFF\]\(\+4\)", Game.Screen);

        // The star marks the hero as leader on the server and switches the sprite to the on icon.
        Game.Run("send Character_Button Star_But star", "wait 0.5");
        Assert.Equal("character_010_D_R", Game.User.Leader);
        Assert.Equal("star_on_icon", GameObject.Find("star").GetComponent<UISprite>().spriteName);

        int stones = Game.User.Summoner;
        // With owned heroes first, the attacker filter's first card is the R hero
        // character_012_A_R.
        Game.Run("send Character_Button Character_Card_But", "send Character_Button But_Attackerr Top3", "wait 2", FirstCard,
            "send Character_Button Character_Card_Disintegration_But");
        // An R hero is worth 40 summon stones; the last-hero test shows an N hero is worth 10.
        Assert.Contains("TwoButton_Label: [ 캐릭터 카드 ]\\n [ 검사 리나 R ]\\n소환석 [ 40 ] 개를 \\n획득할 수 있습니다. \\n분해 하시겠습니까?", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 2");
        Assert.Null(Game.User.Character("character_012_A_R"));
        Assert.Equal(stones + 40, Game.User.Summoner);
        // The client's ServerData copy gets the same new stone count as the server.
        Assert.Equal(stones + 40, ServerData.summoner);
        Assert.Equal(new[] { "character_010_D_R", "character_001_D_N", "character_002_S_N", "character_009_A_N" }, Cards().Take(4));
        // The decomposed hero's card stays in the grid but, now that it is unowned, its trigger is
        // disabled.
        Assert.False(GameObject.Find("Card_Grid").transform.GetChild(Array.IndexOf(Cards(), "character_012_A_R")).GetComponent<SubEventTrigger>().enabled);
    }

    [Fact]
    public void SellPricesGoByGradeAndWeaponType()
    {
        // Grade sets the price, multiplying by 4 per grade (400, 1600, 6400, 25600), and a staff
        // sells for 1.8 times a sword of its grade (720 against 400).
        var prices = new[] { ("weapon_sword_01", 400), ("weapon_staff_01", 720), ("weapon_sword_02", 1600), ("weapon_sword_03", 6400), ("weapon_sword_04", 25600) };
        int[] ids = null;
        Enter("InventoryButton", u => ids = prices.Select(p => Item(u, p.Item1)).ToArray());
        for (int i = 0; i < prices.Length; i++)
        {
            Game.Run("send Inventory_Manager Item_Click_But " + ids[i], "send Inventory_Manager sale_but");
            // The price is followed by a real newline, so a price that merely starts with the
            // expected digits does not match.
            Assert.Contains("\\n\\n골드 x " + prices[i].Item2 + "\n", Game.Screen);
            // Hiding the popup without confirming keeps every item for the next iteration.
            Game.Run("send PopUpManager HidePopup");
        }
    }

    [Fact]
    public void DecomposingGivesOneGemOfTheItemsGrade()
    {
        string[] codes = { "weapon_sword_01", "weapon_sword_02", "weapon_sword_03", "weapon_sword_04", "armor_light_02", "armor_heavy_04" };
        int[] ids = null;
        Enter("InventoryButton", u => ids = codes.Select(code => Item(u, code)).ToArray());
        for (int i = 0; i < codes.Length; i++)
        {
            // The first four codes are weapons, and from index 4 on they are armours, which need
            // the armour tab to be clickable.
            if (i == 4) Game.Run("send Inventory_Manager gotoArmor", "wait 0.5");
            Game.Run("send Inventory_Manager Item_Click_But " + ids[i], "send Inventory_Manager deco_but", "send Okay_Button OnClick", "wait 1");
        }
        // Each item gives one gem of its grade. Grade 02 gives item_m_05 (sword_02 and
        // armor_light_02 make 2), grade 03 gives item_m_06 (1), and grade 04 gives item_m_07
        // (sword_04 and armor_heavy_04 make 2). The 16 item_m_04 include the new user's starting
        // stock.
        Assert.Equal(new[] { 16, 2, 1, 2 }, new[] { "item_m_04", "item_m_05", "item_m_06", "item_m_07" }.Select(Count));
        // Of nine weapons, four remain after five are decomposed; of three armours, two remain
        // after one.
        Assert.Equal(4, Game.User.Weapons.Count);
        Assert.Equal(2, Game.User.Armors.Count);
    }

    [Fact]
    public void TheEquipSlotFollowsTheWeaponType()
    {
        int[] ids = new int[4];
        Enter("CharButton", u =>
        {
            Hero(u, "character_010_D_R");
            ids = new[] { "weapon_sword_02", "weapon_shield_02", "weapon_staff_02", "armor_heavy_02" }.Select(code => Item(u, code)).ToArray();
        });
        Game.Run(FirstCard, "send Character_Button Character_Card_Information_But", "wait 1");
        OwnedCharacter bron = null;
        // Each equip repeats the full path of opening the inventory, choosing the tab and
        // confirming. It then rereads the hero from the server and returns both weapon slots.
        Func<int, string, string> equip = (id, tab) =>
        {
            Game.Run("send Character_Button Inventory_But", "wait 0.5", "send Character_Button " + tab + " TopList1", "wait 0.5",
                "send Character_Button Item_Click_But " + id, "send Character_Button Item_Add_But", "send Okay_Button OnClick", "wait 1");
            bron = Game.User.Character("character_010_D_R");
            return bron.Weapon1Code + " " + bron.Weapon2Code;
        };
        // A sword goes into slot 1, and the empty slot 2 reads "-1".
        Assert.Equal("weapon_sword_02 -1", equip(ids[0], "Item_Weapon_But"));
        // A shield goes into slot 2 and leaves the sword in place.
        Assert.Equal("weapon_sword_02 weapon_shield_02", equip(ids[1], "Item_Weapon_But"));
        // A staff fills both slots, replacing the sword and the shield.
        Assert.Equal("weapon_staff_02 weapon_staff_02", equip(ids[2], "Item_Weapon_But"));
        // Weapon equips do not touch the armour slot, which still reads "-1".
        Assert.Equal("-1", bron.ArmorCode);
        equip(ids[3], "Item_Armor_But");
        Assert.Equal("armor_heavy_02", bron.ArmorCode);
    }

    [Fact]
    public void AShieldAloneInTheSecondSlotAddsToTheShownStats()
    {
        // The shield is put directly into slot 2 with slot 1 left empty, and its +120 health must
        // still show.
        Enter("CharButton", u => GameServer.Equip(Hero(u, "character_010_D_R"), Game.Server.AddWeapon(u, "weapon_shield_02"), 2));
        Game.Run(FirstCard, "send Character_Button Character_Card_Information_But", "wait 1");
        Assert.Matches(@"health_label: \[ffb445\]\d+\[0B871AFF\]\(\+120\)", Game.Screen);
    }

    [Fact]
    public void APartyHeroIsNotDecomposedAndTheLastHeroIsNamedSo()
    {
        Enter("CharButton", u => { });
        // The first card is a starting hero in the new user's party, so decomposing it is refused
        // and all four heroes stay.
        Game.Run(FirstCard, "send Character_Button Character_Card_Disintegration_But");
        Assert.Contains("NoneButton_Label: 진영에 배치되어있는 캐릭터는 분해할수 없습니다.", Game.Screen);
        Assert.Equal(4, Game.User.Characters.Count);

        // A second fresh user is cut down to one hero with an empty party, which turns the prompt
        // into the last-hero warning with the N-hero reward of 10 stones.
        Enter("CharButton", u => { u.Characters.RemoveRange(1, 3); u.Party = new[] { "", "", "" }; });
        Game.Run(FirstCard, "send Character_Button Character_Card_Disintegration_But");
        Assert.Contains("TwoButton_Label: [ 캐릭터 카드 ]\\n마지막 남은 캐릭터이며\\n [ 레온 N ]\\n소환석 [ 10 ] 개를", Game.Screen);
    }

    [Fact]
    public void WithNothingChosenTheButtonsDoNothing()
    {
        Enter("InventoryButton", u => { });
        Game.Run("send Inventory_Manager info_but", "send Inventory_Manager deco_but", "send Inventory_Manager sale_but", "wait 0.5");
        // With no tile chosen, none of the three buttons opens a popup.
        Assert.DoesNotContain("_Label", Game.Screen);

        Game.Run("send Inventory_Manager GotoLoby", "wait 3", "send LobbyManager CharButton", "wait 3",
            "send Character_Button Character_Card_Information_But", "send Character_Button Character_Card_Disintegration_But", "wait 0.5");
        // Label names appear in both _Label and _label spellings, so the check is done on a
        // lower-cased copy.
        Assert.DoesNotContain("_label", Game.Screen.ToLower());
        Assert.Contains("char_name: 레온", Game.Screen);

        // No item is clicked before Item_Add_But, so no confirmation may appear.
        Game.Run(FirstCard, "send Character_Button Character_Card_Information_But", "wait 1", "send Character_Button Inventory_But", "wait 0.5",
            "send Character_Button Item_Add_But");
        Assert.DoesNotContain("현재 장비를 장착하시겠습니까?", Game.Screen);
    }

    [Fact]
    public void SwitchingToArmourTakesTheMarkOffTheChosenWeapon()
    {
        Enter("InventoryButton", u => { });
        // The tile is taken before any click, so the same object can be checked after the tab
        // switch.
        GameObject tile = GameObject.Find("Inventory_Grid").transform.GetChild(0).gameObject;
        Game.Run("send Inventory_Manager Item_Click_But " + tile.name);
        Assert.True(tile.transform.Find("choice").gameObject.activeSelf);
        Game.Run("send Inventory_Manager gotoArmor");
        Assert.False(tile.transform.Find("choice").gameObject.activeSelf);
    }
}
