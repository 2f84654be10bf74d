// Game server stand-in: one user's stored state (user row, inventories, characters, ability, shop, coupons).
// Other parts of the state are added in their own partial files.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class UserState
    {
        public int Id;
        public string LoginType, LoginId, DeviceId, Email = "";
        public string Market, OsType, OsVer, AppVer;
        public DateTime CreatedAt, LastLogin;
        /// <summary>null until the user picks one.</summary>
        public string Nickname;
        /// <summary>The representative (leader) character code.</summary>
        public string Leader = "";
        public int Gold, Dia, Summoner, Level = 1, Exp, Point;
        /// <summary>"E_S": 0-based episode, "_", stage.</summary>
        public string MaxEpStage = "0_0";
        public string[] Party = { "", "", "" };
        public int[] PartyPos = { 0, 1, 2 };

        public List<WeaponItem> Weapons = new List<WeaponItem>();
        public List<ArmorItem> Armors = new List<ArmorItem>();
        /// <summary>Materials and other countable items (summons_pack, speed-ups) by material code.</summary>
        public List<Counted> Materials = new List<Counted>();
        public List<OwnedCharacter> Characters = new List<OwnedCharacter>();
        /// <summary>Puzzle pieces by piece code "character_NN_X_G_n".</summary>
        public List<Counted> Puzzles = new List<Counted>();
        public List<InAppItem> InApps = new List<InAppItem>();
        public HashSet<string> CouponsUsed = new HashSet<string>();
        public AbilityLevels Ability = new AbilityLevels();
        public List<string> Log = new List<string>();

        public OwnedCharacter Character(string code) { return Characters.FirstOrDefault(c => c.Code == code); }

        public int Count(List<Counted> list, string code)
        {
            Counted c = list.FirstOrDefault(x => x.Code == code);
            return c == null ? 0 : c.Count;
        }

        /// <summary>Adds (or with a negative n takes) n of a code; a count that reaches 0 removes the row.</summary>
        public void AddCount(List<Counted> list, string code, int n)
        {
            Counted c = list.FirstOrDefault(x => x.Code == code);
            if (c == null) { if (n <= 0) return; c = new Counted { Code = code }; list.Add(c); }
            c.Count += n;
            if (c.Count <= 0) list.Remove(c);
        }
    }

    public class WeaponItem
    {
        public int Id;
        public string Code;
        public float MinDamage, MaxDamage;
        public int Type1;
    }

    public class ArmorItem
    {
        public int Id;
        public string Code;
        public float Armor;
    }

    public class Counted
    {
        public string Code;
        public int Count;
    }

    public class OwnedCharacter
    {
        /// <summary>What the client reads as an empty equipment slot.</summary>
        public const string None = "-1";
        public string Code;
        public int Lv = 1, Exp;
        public string Weapon1Code = None, Weapon2Code = None, ArmorCode = None;
        public float MinAtk, MaxAtk, Armor;
    }

    public class InAppItem
    {
        public string ItemName, BuyType;
        /// <summary>How long the item lasts, in seconds.</summary>
        public int Duration;
        public DateTime BoughtAt;
    }

    /// <summary>Trait levels (0..30) and the points left to spend.</summary>
    public class AbilityLevels
    {
        public int Point, Power, Agility, Intellect, Percent, Damage, Health, Defense;
    }
}
