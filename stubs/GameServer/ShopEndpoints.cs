// Game server stand-in: in-app shop, boosts and packs (protocol.md §2.11).
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class GameServer
    {
        /// <summary>How many of one puzzle piece a user can hold; a piece past it becomes summon stones.</summary>
        public const int PieceLimit = 9;

        /// <summary>Timed items; limit_date is the seconds since purchase and buy_date the whole duration, as the client counts them.</summary>
        [Route("/InAppShop/GetInApp_info")]
        Reply GetInAppInfo(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return Ok(u.InApps.Select(i => new JObj
            {
                { "item_name", i.ItemName }, { "buy_type", i.BuyType },
                { "limit_date", (int)Math.Min(i.Duration, (Now - i.BoughtAt).TotalSeconds) }, { "buy_date", i.Duration },
            }).ToList());
        }

        /// <summary>Grants what inapp_items.tsv lists for the item: materials, and boosts as timed "day" items.</summary>
        [Route("/InAppShop/SetInApp_info")]
        Reply SetInAppInfo(Req req)
        {
            UserState u = UserOf(req);
            List<Row> content = Tables["inapp_items"].Rows.Where(r => r.Str("item_name") == req["item_name"]).ToList();
            if (u == null || content.Count == 0) return Fail();
            foreach (Row r in content)
            {
                if (r.Str("kind") == "material") u.AddCount(u.Materials, r.Str("code"), r.Int("count"));
                if (r.Str("kind") != "boost") continue;
                InAppItem boost = u.InApps.FirstOrDefault(i => i.ItemName == r.Str("code"));
                if (boost == null) u.InApps.Add(new InAppItem { ItemName = r.Str("code"), BuyType = "day", Duration = r.Int("duration"), BoughtAt = Now });
                else boost.Duration += r.Int("duration");
            }
            u.Log.Add(Now.ToString("s") + "\tinapp\t" + req["item_name"]);
            return Ok(req["item_name"]);
        }

        [Route("/InAppShop/DelInApp_info")]
        Reply DelInAppInfo(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            u.InApps.RemoveAll(i => i.ItemName == req["item_name"]);
            return Ok(req["item_name"]);
        }

        /// <summary>The ownership check: success, with whether the user owns the character.</summary>
        [Route("/InAppShop/Check_Character")]
        Reply CheckCharacter(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return Ok(u.Character(req["item_code"]) != null);
        }

        /// <summary>Opening a summon pack uses one (the client sends how many it had before).</summary>
        [Route("/InAppShop/Summoner_Box_DisCount")]
        Reply SummonerBoxDisCount(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || u.Count(u.Materials, "summons_pack") <= 0) return Fail();
            u.AddCount(u.Materials, "summons_pack", -1);
            return Ok(u.Count(u.Materials, "summons_pack"));
        }

        /// <summary>One character and two puzzle pieces; an owned character, or a piece past the limit, turns into stones.</summary>
        [Route("/InAppShop/Get_SummonPack")]
        Reply GetSummonPack(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = new List<JObj> { GrantCharacter(u, RollCharacter().Str("code")) };
            for (int i = 0; i < 2; i++)
            {
                Row owner = RollCharacter();
                string code = owner.Str("code") + "_" + Random.Next(1, 10);
                bool over = u.Count(u.Puzzles, code) >= PieceLimit;
                int stones = over ? Rate(code).Int("piece_stones") : 0;
                if (over) u.Summoner += stones;
                else u.AddCount(u.Puzzles, code, 1);
                rows.Add(new JObj { { "code", code }, { "rating", GradeOf(code).ToString() }, { "name", owner.Str("name") }, { "isHave", over }, { "summonStone", stones } });
            }
            return OK(rows);
        }

        /// <summary>The rotation character for dia.</summary>
        [Route("/InAppShop/Get_CharacterPack")]
        Reply GetCharacterPack(Req req)
        {
            UserState u = UserOf(req);
            int dia = req.Int("dia");
            if (u == null || Tables["characters"].Find("code", req["code"]) == null || dia < 0) return Fail();
            if (u.Dia < dia) return Code("dia", u.Dia);
            u.Dia -= dia;
            return OK(GrantCharacter(u, req["code"]));
        }

        /// <summary>A character by the grade weights of summon_rates.tsv.</summary>
        Row RollCharacter()
        {
            List<Row> chars = Tables["characters"].Rows;
            int total = chars.Sum(c => Rate(c.Str("code")).Int("character_weight"));
            int roll = Random.Next(total);
            foreach (Row c in chars)
            {
                roll -= Rate(c.Str("code")).Int("character_weight");
                if (roll < 0) return c;
            }
            return chars[0];
        }

        Row Rate(string code) { return Tables["summon_rates"].Find("grade", "NRUL"[GradeOf(code)].ToString()); }

        /// <summary>Adds the character, or its stones when it is owned already; the pack row the client shows.</summary>
        JObj GrantCharacter(UserState u, string code)
        {
            Row c = Tables["characters"].Find("code", code);
            bool have = u.Character(code) != null;
            int stones = have ? Rate(code).Int("character_stones") : 0;
            if (have) u.Summoner += stones;
            else u.Characters.Add(new OwnedCharacter { Code = code });
            return new JObj
            {
                { "code", code }, { "rating", GradeOf(code).ToString() }, { "name", c.Str("name") }, { "type1", c.Str("type1") },
                { "isHave", have }, { "summonStone", stones },
            };
        }
    }
}
