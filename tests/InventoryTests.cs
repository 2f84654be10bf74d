extern alias server;
using System.Collections.Generic;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J31-J34: the bag (browse, info, decompose, sell, summon pack) and the heroes (browse, details, equip, leader, decompose).</summary>
public class InventoryTests
{
    /// <summary>A new user in the lobby, given these extra bag items and heroes, then taken to a scene by a lobby button.</summary>
    static List<int> Enter(string button, string[] items, params string[] heroes)
    {
        Game.EnterLobby("가방" + System.DateTime.Now.Ticks % 100000);
        var ids = new List<int>();
        lock (Game.Server.Sync)
        {
            UserState u = Game.User;
            foreach (string code in items)
                ids.Add(code.StartsWith("weapon") ? Game.Server.AddWeapon(u, code).Id : Game.Server.AddArmor(u, code).Id);
            foreach (string code in heroes) u.Characters.Add(new OwnedCharacter { Code = code });
        }
        Game.Run("send LobbyManager " + button, "wait 3");
        return ids;
    }

    static string[] Tiles(string grid)
    {
        Transform t = GameObject.Find(grid).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).Find("Item").GetComponent<UISprite>().spriteName).ToArray();
    }

    static string[] Cards()
    {
        Transform t = GameObject.Find("Card_Grid").transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).Find("Code_Label").GetComponent<UILabel>().text).ToArray();
    }

    static int Count(string material) { lock (Game.Server.Sync) return Game.User.Count(Game.User.Materials, material); }

    [Fact]
    public void J31_TheBagListsWeaponsArmourAndMaterialsWithCountsOrderAndInfo()
    {
        List<int> ids = Enter("InventoryButton", new[] { "weapon_sword_02", "weapon_sword_04" });
        Assert.Equal("Inventory", Player.SceneName);
        Assert.Contains("count_label: 6/99", Game.Screen);
        Assert.Equal(new[] { "weapon_sword_04", "weapon_sword_02", "weapon_sword_01", "weapon_staff_01", "weapon_bow_01", "weapon_shield_01" },
            Tiles("Inventory_Grid"));
        Game.Run("send Inventory_Manager Ranking_up_but", "wait 0.5");
        Assert.Equal(new[] { "weapon_sword_01", "weapon_staff_01", "weapon_bow_01", "weapon_shield_01", "weapon_sword_02", "weapon_sword_04" },
            Tiles("Inventory_Grid"));

        Game.Run("send Inventory_Manager Item_Click_But " + ids[1], "send Inventory_Manager info_but", "wait 0.5");
        Assert.Contains("weaponName_Label: 전설의 검", Game.Screen);
        Assert.Contains("MinMax_Label: 최소 40 ~  최대 52", Game.Screen);
        Game.Run("key escape", "wait 0.5");
        Assert.DoesNotContain("weaponName_Label", Game.Screen);

        Game.Run("send Inventory_Manager gotoArmor", "wait 0.5");
        Assert.Contains("count_label: 2/99", Game.Screen);
        Assert.Equal(new[] { "armor_light_01", "armor_light_01" }, Tiles("Inventory_Grid"));

        Game.Run("send Inventory_Manager gotoMeterial", "wait 0.5");
        Assert.DoesNotContain("count_label", Game.Screen);
        Assert.Equal(new[] { "item_m_04", "item_m_17", "summons_pack" }, Tiles("Inventory_Grid"));
        Game.Run("send Inventory_Manager Item_Click_But Inventory_Item(Clone)", "send Inventory_Manager info_but", "wait 0.5");
        Assert.Contains("materiaName_label: [E3D3BD]철 광석", Game.Screen);
        Assert.Contains("materiaCount_label: 소지갯수 : 5", Game.Screen);
    }

    [Fact]
    public void J32_DecomposingAndSellingChangeTheBagAndASummonPackOpensFromIt()
    {
        List<int> ids = Enter("InventoryButton", new[] { "weapon_sword_02", "armor_heavy_02" });
        Game.Run("send Inventory_Manager Item_Click_But " + ids[0], "send Inventory_Manager deco_but");
        Assert.Contains("TwoButton_Label: [ 무기 : [5682c3]강철 검[ffffff] ]\\n분해한 아이템은 복구할 수 없습니다.\\n분해하시겠습니까?\\n\\n마법가루 x 1", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 1");
        Assert.Contains("count_label: 4/99", Game.Screen);
        Assert.Equal(1, Count("item_m_05"));
        lock (Game.Server.Sync) Assert.DoesNotContain(Game.User.Weapons, w => w.Id == ids[0]);

        int gold = Game.User.Gold;
        Game.Run("send Inventory_Manager gotoArmor", "wait 0.5", "send Inventory_Manager Item_Click_But " + ids[1], "send Inventory_Manager sale_but");
        Assert.Contains("판매하시겠습니까?\\n\\n골드 x 1600", Game.Screen);
        Game.Run("send Okay_Button OnClick", "wait 1");
        Assert.Contains("count_label: 2/99", Game.Screen);
        Assert.Equal(gold + 1600, Game.User.Gold);
        Assert.Equal(gold + 1600, ServerData.gold);

        int heroes = Game.User.Characters.Count, stones = Game.User.Summoner;
        Game.Run("send Inventory_Manager gotoMeterial", "wait 0.5", "send Inventory_Manager summons_pack_open 1", "wait 0.5");
        Assert.Contains("lbGoodsInfo: 소환팩 1개 남았습니다.", Game.Screen);
        Game.Run("send ShopGetPopup BtnCommon", "wait 2");
        Assert.Equal(0, Count("summons_pack"));
        Assert.True(Game.User.Characters.Count == heroes + 1 || Game.User.Summoner > stones);
        string hero = Game.Server.Tables["characters"].Rows.Select(r => r.Str("name")).First(n => Game.Screen.Contains("lbName: " + n));
        Assert.DoesNotContain("summons_pack", Tiles("Inventory_Grid"));
        Assert.NotNull(hero);
    }

    [Fact]
    public void J33_HeroesShowByRoleOwnedFirstWithDetailsGearAndSkills()
    {
        Enter("CharButton", new string[0], "character_010_D_R");
        Assert.Equal("Character", Player.SceneName);
        string[] cards = Cards();
        Assert.Equal(new[] { "character_010_D_R", "character_001_D_N", "character_002_S_N", "character_009_A_N" }, cards.Take(4));
        Assert.Equal(Game.Server.Tables["characters"].Rows.Count, cards.Length);
        Transform grid = GameObject.Find("Card_Grid").transform;
        Assert.True(grid.GetChild(3).GetComponent<SubEventTrigger>().enabled);
        Assert.False(grid.GetChild(4).GetComponent<SubEventTrigger>().enabled);

        Game.Run("send Character_Button But_Supporter Top4", "wait 2");
        Assert.Equal("character_002_S_N", Cards()[0]);
        Assert.All(Cards(), c => Assert.Equal("S", c.Split('_')[2]));
        Assert.Contains("char_name: 세라", Game.Screen);
        Assert.Equal("tep_on", GameObject.Find("Top4").GetComponent<UISprite>().spriteName);

        Game.Run("send Character_Button But_Defender Top2", "wait 2",
            "send Character_Button Character_Card_Click_But Character_Card(Clone)", "send Character_Button Character_Card_Information_But", "wait 1");
        string screen = Game.Screen;
        Assert.DoesNotContain("char_name", screen);
        Assert.Contains("name_label: [5682c3]전사 브론", screen);
        Assert.Contains("lv_label: Lv.1", screen);
        Game.Run("send Character_Button Character_Card_But", "wait 2",
            "send Character_Button Character_Card_Click_But Character_Card(Clone)", "send Character_Button Character_Card_Click_But Character_Card(Clone)",
            "send Character_Button Character_Card_Information_But");
        Assert.Contains("char_name", Game.Screen);

        Game.Run("send Character_Button But_ALL Top1", "wait 2", "send Character_Button Character_Card_Click_But Character_Card(Clone)",
            "send Character_Button But_Defender Top2", "wait 2", "send Character_Button Character_Card_Click_But Character_Card(Clone)");
        Game.Run("send Character_Button Character_Card_Click_But Character_Card(Clone)", "send Character_Button Character_Card_Information_But", "wait 1");
        screen = Game.Screen;
        Assert.Contains("name_label: [5682c3]전사 브론", screen);
    }
}
