// Game server stand-in: inventory and character endpoints (protocol.md §2.3, §2.4).
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class GameServer
    {
        /// <summary>A weapon row with the table's stats (or the given rolled ones).</summary>
        public WeaponItem AddWeapon(UserState u, string code, float? min = null, float? max = null)
        {
            Row t = Tables["weapons"].Find("code", code);
            var w = new WeaponItem
            {
                Id = NextId(), Code = code, Type1 = t == null ? 0 : t.Int("type1"),
                MinDamage = min ?? (t == null ? 0 : t.Float("MinAtk")), MaxDamage = max ?? (t == null ? 0 : t.Float("MaxAtk")),
            };
            u.Weapons.Add(w);
            return w;
        }

        public ArmorItem AddArmor(UserState u, string code, float? armor = null)
        {
            Row t = Tables["armors"].Find("code", code);
            var a = new ArmorItem { Id = NextId(), Code = code, Armor = armor ?? (t == null ? 0 : t.Float("armor")) };
            u.Armors.Add(a);
            return a;
        }

        /// <summary>A character's rating 0..3 from the grade letter of its code (N, R, U, L).</summary>
        public static int GradeOf(string code)
        {
            string[] parts = code.Split('_');
            return parts.Length >= 4 ? "NRUL".IndexOf(parts[3]) : 0;
        }

        [Route("/Inventory/Get_weapon")]
        Reply GetWeapon(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = u.Weapons.Select(w => new JObj { { "id", w.Id.ToString() }, { "code", w.Code }, { "minimal_damage", w.MinDamage }, { "maximum_damage", w.MaxDamage }, { "type1", w.Type1 } });
            return Ok(new JObj { { "item_list", Json.Columns(rows, "id", "code", "minimal_damage", "maximum_damage", "type1") } });
        }

        [Route("/Inventory/Get_armor")]
        Reply GetArmor(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = u.Armors.Select(a => new JObj { { "id", a.Id.ToString() }, { "code", a.Code }, { "armor", a.Armor } });
            return Ok(new JObj { { "item_list", Json.Columns(rows, "id", "code", "armor") } });
        }

        /// <summary>The user's materials joined to the material table for name, type, info and rating (as the word the info
        /// popup colours by).</summary>
        [Route("/Inventory/Get_item")]
        Reply GetItem(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = u.Materials.Select(m =>
            {
                Row t = Tables["materials"].Find("code", m.Code) ?? new Row();
                return new JObj { { "code", m.Code }, { "name", t.Str("name") }, { "type", t.Str("type") }, { "info", t.Str("info") }, { "rating", new[] { "일반", "희귀", "영웅", "전설" }[t.Int("rating")] }, { "count", m.Count } };
            });
            return Ok(new JObj { { "item_list", Json.Columns(rows, "code", "name", "type", "info", "rating", "count") } });
        }

        [Route("/Inventory/Get_char")]
        Reply GetChar(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = u.Characters.Select(c => new JObj
            {
                { "code", c.Code }, { "lv", c.Lv }, { "exp", c.Exp }, { "weapon_1_code", c.Weapon1Code }, { "MinAtk", c.MinAtk }, { "MaxAtk", c.MaxAtk },
                { "weapon_2_code", c.Weapon2Code }, { "armor_code", c.ArmorCode }, { "armor", c.Armor },
            });
            return Ok(new JObj { { "item_list", Json.Columns(rows, "code", "lv", "exp", "weapon_1_code", "MinAtk", "MaxAtk", "weapon_2_code", "armor_code", "armor") } });
        }

        /// <summary>Pieces with their rating under both names the client reads ("raing" here, "rating" elsewhere).</summary>
        [Route("/Inventory/Get_puzzle")]
        Reply GetPuzzle(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = u.Puzzles.Select(p => new JObj { { "code", p.Code }, { "raing", GradeOf(p.Code).ToString() }, { "rating", GradeOf(p.Code).ToString() }, { "count", p.Count } });
            return Ok(new JObj { { "item_list", Json.Columns(rows, "code", "raing", "rating", "count") } });
        }

        [Route("/Inventory/insert_weapon")]
        Reply InsertWeapon(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || Tables["weapons"].Find("code", req["code"]) == null) return Fail();
            WeaponItem w = AddWeapon(u, req["code"], req.Float("minimal_damage"), req.Float("maximum_damage"));
            if (req.Has("type1")) w.Type1 = req.Int("type1");
            return Ok(w.Id.ToString());
        }

        [Route("/Inventory/insert_armor")]
        Reply InsertArmor(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || Tables["armors"].Find("code", req["code"]) == null) return Fail();
            return Ok(AddArmor(u, req["code"], req.Float("armor")).Id.ToString());
        }

        [Route("/Inventory/insert_char")]
        Reply InsertChar(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || Tables["characters"].Find("code", req["code"]) == null) return Fail();
            if (u.Character(req["code"]) == null)
                u.Characters.Add(new OwnedCharacter { Code = req["code"], Lv = Math.Max(1, req.Int("lv", 1)), Exp = req.Int("exp") });
            return Ok(req["code"]);
        }

        /// <summary>
        /// A piece "character_NN_X_G_n", or as stage drops send it, "&lt;character name&gt;_n": the name is mapped to the
        /// character's code through the character table.
        /// </summary>
        [Route("/Inventory/insert_puzzle")]
        Reply InsertPuzzle(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            string code = req["code"];
            int cut = code.LastIndexOf('_');
            if (cut <= 0) return Fail();
            string owner = code.Substring(0, cut), piece = code.Substring(cut + 1);
            Row character = Tables["characters"].Find("code", owner) ?? Tables["characters"].Find("name", owner);
            int n;
            if (character == null || !int.TryParse(piece, out n) || n < 1 || n > 9) return Fail();
            code = character.Str("code") + "_" + n;
            u.AddCount(u.Puzzles, code, 1);
            return Ok(code);
        }

        [Route("/Inventory/Reward_Item")]
        Reply RewardItem(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || Tables["materials"].Find("code", req["code"]) == null) return Fail();
            u.AddCount(u.Materials, req["code"], req.Int("count"));
            return Ok(u.Count(u.Materials, req["code"]));
        }

        /// <summary>The account level/exp and the level/exp of each party member sent after a stage.</summary>
        [Route("/Inventory/lv_Set_char")]
        Reply LvSetChar(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            SetLevel(u, req.Int("user_lv", u.Level), req.Int("user_exp", u.Exp));
            for (int n = 1; n <= 3; n++)
            {
                OwnedCharacter c = u.Character(req["char_" + n + "_code"]);
                if (c == null) continue;
                c.Lv = req.Int("char_" + n + "_lv", c.Lv);
                c.Exp = req.Int("char_" + n + "_exp", c.Exp);
            }
            return Ok("success");
        }

        [Route("/Inventory/SetTextLv")]
        Reply SetTextLv(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            foreach (string side in new[] { "L", "C", "R" })
            {
                OwnedCharacter c = u.Character(req[side + "_Code"]);
                if (c != null) c.Lv = req.Int(side + "_Savelv", c.Lv);
            }
            return Ok("success");
        }

        /// <summary>Decomposing destroys the item (taking it off whoever wears it) for the gems the client names by its grade
        /// (item_m_04..07).</summary>
        [Route("/Inventory/Deco_Weapon")]
        Reply DecoWeapon(Req req)
        {
            UserState u = UserOf(req);
            WeaponItem w = u == null ? null : u.Weapons.FirstOrDefault(x => x.Id.ToString() == req["item_id"]);
            if (w == null) return Fail();
            Unequip(u, w.Code, false);
            u.Weapons.Remove(w);
            GainGems(u, req);
            return Ok(w.Id.ToString());
        }

        [Route("/Inventory/Deco_Armor")]
        Reply DecoArmor(Req req)
        {
            UserState u = UserOf(req);
            ArmorItem a = u == null ? null : u.Armors.FirstOrDefault(x => x.Id.ToString() == req["item_id"]);
            if (a == null) return Fail();
            Unequip(u, a.Code, true);
            u.Armors.Remove(a);
            GainGems(u, req);
            return Ok(a.Id.ToString());
        }

        void GainGems(UserState u, Req req)
        {
            foreach (string g in new[] { "item_m_04", "item_m_05", "item_m_06", "item_m_07" })
                u.AddCount(u.Materials, g, Math.Max(0, req.Int(g)));
        }

        [Route("/Inventory/sale_weapon")]
        Reply SaleWeapon(Req req)
        {
            UserState u = UserOf(req);
            WeaponItem w = u == null ? null : u.Weapons.FirstOrDefault(x => x.Id.ToString() == req["item_id"]);
            if (w == null) return Fail();
            Unequip(u, w.Code, false);
            u.Weapons.Remove(w);
            u.Gold += Math.Max(0, req.Int("gold"));
            return Ok(u.Gold.ToString());
        }

        [Route("/Inventory/sale_armor")]
        Reply SaleArmor(Req req)
        {
            UserState u = UserOf(req);
            ArmorItem a = u == null ? null : u.Armors.FirstOrDefault(x => x.Id.ToString() == req["item_id"]);
            if (a == null) return Fail();
            Unequip(u, a.Code, true);
            u.Armors.Remove(a);
            u.Gold += Math.Max(0, req.Int("gold"));
            return Ok(u.Gold.ToString());
        }

        /// <summary>A sold item no longer equips anyone, unless another copy of it (the protocol names no worn row) stays worn.</summary>
        void Unequip(UserState u, string code, bool armor)
        {
            if (armor ? u.Armors.Count(x => x.Code == code) > 1 : u.Weapons.Count(x => x.Code == code) > 1) return;
            foreach (OwnedCharacter c in u.Characters)
            {
                if (armor && c.ArmorCode == code) { c.ArmorCode = OwnedCharacter.None; c.Armor = 0; }
                if (!armor && c.Weapon1Code == code) { c.Weapon1Code = OwnedCharacter.None; c.MinAtk = 0; c.MaxAtk = 0; }
                if (!armor && c.Weapon2Code == code) c.Weapon2Code = OwnedCharacter.None;
            }
        }

        /// <summary>Equips a bag item: type 1 = the main weapon, 2 = the second (off-hand) weapon, 3 = a two-handed weapon
        /// (both slots hold its code), 4 = armour.</summary>
        [Route("/Character/Item_Add")]
        Reply ItemAdd(Req req)
        {
            UserState u = UserOf(req);
            OwnedCharacter c = u == null ? null : u.Character(req["char_code"]);
            if (c == null) return Fail();
            int type = req.Int("type");
            if (type == 4)
            {
                ArmorItem a = u.Armors.FirstOrDefault(x => x.Id.ToString() == req["item_id"]);
                if (a == null) return Fail();
                Equip(c, a);
            }
            else
            {
                WeaponItem w = u.Weapons.FirstOrDefault(x => x.Id.ToString() == req["item_id"]);
                if (w == null) return Fail();
                Equip(c, w, type);
            }
            return Ok("success");
        }

        public static void Equip(OwnedCharacter c, ArmorItem a)
        {
            c.ArmorCode = a.Code;
            c.Armor = a.Armor;
        }

        public static void Equip(OwnedCharacter c, WeaponItem w, int type)
        {
            bool twoHanded = c.Weapon1Code != OwnedCharacter.None && c.Weapon1Code == c.Weapon2Code;
            if (type == 2)
            {
                if (twoHanded) { c.Weapon1Code = OwnedCharacter.None; c.MinAtk = 0; c.MaxAtk = 0; }
                c.Weapon2Code = w.Code;
                return;
            }
            c.Weapon1Code = w.Code;
            c.MinAtk = w.MinDamage;
            c.MaxAtk = w.MaxDamage;
            if (type == 3) c.Weapon2Code = w.Code;
            else if (twoHanded) c.Weapon2Code = OwnedCharacter.None;
        }

        [Route("/Character/release")]
        Reply Release(Req req)
        {
            UserState u = UserOf(req);
            OwnedCharacter c = u == null ? null : u.Character(req["code"]);
            if (c == null) return Fail();
            bool twoHanded = c.Weapon1Code != OwnedCharacter.None && c.Weapon1Code == c.Weapon2Code;
            int type = req.Int("type");
            if (type == 4) { c.ArmorCode = OwnedCharacter.None; c.Armor = 0; }
            if (type == 2 || type == 3 || (type == 1 && twoHanded)) c.Weapon2Code = OwnedCharacter.None;
            if (type == 1 || type == 3 || (type == 2 && twoHanded)) { c.Weapon1Code = OwnedCharacter.None; c.MinAtk = 0; c.MaxAtk = 0; }
            return Ok("success");
        }

        /// <summary>Dismantles a character that is not in the party into summon stones; a leader hands the role on.</summary>
        [Route("/Character/Gain_Summoner")]
        Reply GainSummoner(Req req)
        {
            UserState u = UserOf(req);
            OwnedCharacter c = u == null ? null : u.Character(req["char_code"]);
            if (c == null || u.Party.Contains(c.Code)) return Fail();
            u.Characters.Remove(c);
            if (u.Leader == c.Code) u.Leader = u.Characters.Count > 0 ? u.Characters[0].Code : "";
            u.Summoner += Math.Max(0, req.Int("value"));
            return Ok(u.Summoner.ToString());
        }
    }
}
