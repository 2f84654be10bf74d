// Game server stand-in: the blacksmith (protocol.md §2.13): forging and reforging jobs, the smith's rank, selling and breaking gear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class UserState
    {
        public int SmithLevel = 1;
        public float SmithExp;
        /// <summary>The running rank-up, the forging ("making") and the reforging ("smelting") job, or null.</summary>
        public TimedJob RankJob;
        public SmithJob Making, Smelting;
    }

    public class SmithJob : TimedJob
    {
        /// <summary>"weapon" or "armor", from the code.</summary>
        public string Type, Code, Name, Rating, Info;
        public float MinAtk, MaxAtk, Armor, Health, RankExp;
    }

    public partial class GameServer
    {
        static SmithJob JobOf(UserState u, string kind) { return kind == "making" ? u.Making : kind == "smelting" ? u.Smelting : null; }

        static void SetJob(UserState u, string kind, SmithJob job)
        {
            if (kind == "making") u.Making = job;
            else u.Smelting = job;
        }

        JObj SmithState(UserState u, string kind)
        {
            SmithJob j = JobOf(u, kind);
            if (j == null) return new JObj { { "result", false }, { "kind", kind } };
            return new JObj
            {
                { "result", true }, { "kind", kind }, { "code", j.Code }, { "name", j.Name }, { "rating", j.Rating }, { "info", j.Info },
                { "min_atk", j.MinAtk }, { "max_atk", j.MaxAtk }, { "health", j.Health }, { "armor", j.Armor },
                { "total_time", j.TotalTime }, { "remain_time", j.Remain(Now) },
            };
        }

        /// <summary>The smith's rank: exp is the next level's threshold (bs_rank.tsv), skills are this level's bonuses.</summary>
        JObj RankState(UserState u)
        {
            Row r = Tables["bs_rank"].Find("level", u.SmithLevel.ToString());
            return new JObj
            {
                { "blacksmith_level", u.SmithLevel }, { "blacksmith_exp", u.SmithExp }, { "exp", r.Int("exp") }, { "isUpgrade", u.RankJob != null },
                { "total_time", u.RankJob == null ? 0 : u.RankJob.TotalTime }, { "remain_time", u.RankJob == null ? 0 : u.RankJob.Remain(Now) },
                { "skill_1", r.Str("skill_1") }, { "skill_2", r.Str("skill_2") }, { "skill_3", r.Str("skill_3") },
            };
        }

        /// <summary>An item's blacksmith row: its table stats, and the cost and time to make (recipe) or reforge it (by rating).</summary>
        JObj SmithRow(string code, Row cost, float? min = null, float? max = null, float? armor = null)
        {
            bool weapon = code.StartsWith("weapon_");
            Row item = Tables[weapon ? "weapons" : "armors"].Find("code", code) ?? new Row();
            var row = new JObj
            {
                { "type", weapon ? "weapon" : "armor" }, { "code", code }, { "name", item.Str("name") }, { "rating", item.Str(weapon ? "Grade" : "rating") },
                // Armour has no weapon class; the client's sell price reads "" as one-handed.
                { "type1", weapon ? item.Str("type1") : "" }, { "info", item.Str(weapon ? "Weapon_ToolTip" : "info") },
                { "exp", cost.Int("exp") }, { "time", cost.Int("time") }, { "gold", cost.Int("gold") },
            };
            for (int i = 0; i <= 12; i++) row.Add("item_" + i, cost.Int("item_" + i));
            row.Add("MinAtk", min ?? (weapon ? item.Float("MinAtk") : 0));
            row.Add("MaxAtk", max ?? (weapon ? item.Float("MaxAtk") : 0));
            row.Add("armor", armor ?? (weapon ? 0 : item.Float("armor")));
            row.Add("health", weapon ? 0 : item.Float("health"));
            return row;
        }

        Row ReforgeCost(string type, string rating) { return Tables["reclamation_" + type].Find("type", rating) ?? new Row(); }

        static bool Near(float a, float b) { return Math.Abs(a - b) < 0.01f; }

        /// <summary>The blacksmith names an owned item by code and stats only (no row id): the first that matches.</summary>
        WeaponItem FindWeapon(UserState u, Req req, string minKey, string maxKey)
        {
            return u.Weapons.FirstOrDefault(w => w.Code == req["code"] && Near(w.MinDamage, req.Float(minKey)) && Near(w.MaxDamage, req.Float(maxKey)));
        }

        ArmorItem FindArmor(UserState u, Req req, string armorKey)
        {
            return u.Armors.FirstOrDefault(a => a.Code == req["code"] && Near(a.Armor, req.Float(armorKey)));
        }

        /// <summary>The recipes: making_weapon/making_armor joined to the item tables.</summary>
        [Route("/BlackSmith/Get_BS_AllMaking")]
        Reply GetBsAllMaking(Req req)
        {
            return OK(Tables["making_weapon"].Rows.Concat(Tables["making_armor"].Rows).Select(r => SmithRow(r.Str("code"), r)).ToList());
        }

        [Route("/BlackSmith/Get_BS_RankUp")]
        Reply GetBsRankUp(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(RankState(u));
        }

        [Route("/BlackSmith/Get_BS_IsMaking")]
        [Route("/BlackSmith/Get_BS_IsSmelting")]
        Reply GetBsIsMaking(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(SmithState(u, req["kind"]));
        }

        /// <summary>The user's weapons and armour with their own stats and their reforging cost (reclamation_* by rating).</summary>
        [Route("/BlackSmith/Get_BS_Inventory")]
        Reply GetBsInventory(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = new List<JObj>();
            foreach (WeaponItem w in u.Weapons)
                rows.Add(SmithRow(w.Code, ReforgeCost("weapon", Tables["weapons"].Find("code", w.Code)?.Str("Grade")), w.MinDamage, w.MaxDamage));
            foreach (ArmorItem a in u.Armors)
                rows.Add(SmithRow(a.Code, ReforgeCost("armor", Tables["armors"].Find("code", a.Code)?.Str("rating")), armor: a.Armor));
            return OK(rows);
        }

        [Route("/BlackSmith/Get_BS_ItemInfo")]
        Reply GetBsItemInfo(Req req)
        {
            Row item = Tables[req["type"] == "weapon" ? "weapons" : "armors"].Find("code", req["code"]);
            if (item == null) return Fail();
            return OK(new JObj { { "MinAtk", item.Float("MinAtk") }, { "MaxAtk", item.Float("MaxAtk") }, { "armor", item.Float("armor") }, { "health", item.Float("health") } });
        }

        /// <summary>
        /// Starts forging or reforging: spends gold and item_0..12_cost (mat_1..13), keeps the client's rolled stats.
        /// Reforging first takes the owned item named by code and current_* stats.
        /// </summary>
        [Route("/BlackSmith/Set_BS_BlackSmith")]
        Reply SetBsBlackSmith(Req req)
        {
            UserState u = UserOf(req);
            string kind = req["kind"], code = req["code"];
            bool weapon = code.StartsWith("weapon_");
            Row item = Tables[weapon ? "weapons" : "armors"].Find("code", code);
            if (u == null || (kind != "making" && kind != "smelting") || JobOf(u, kind) != null || item == null) return Fail();
            var materials = Enumerable.Range(0, 13).ToDictionary(i => MatCode(i + 1), i => req.Int("item_" + i + "_cost"));
            WeaponItem oldWeapon = null;
            ArmorItem oldArmor = null;
            if (kind == "smelting")
            {
                if (weapon) oldWeapon = FindWeapon(u, req, "current_min_atk", "current_max_atk");
                else oldArmor = FindArmor(u, req, "current_armor");
                if (oldWeapon == null && oldArmor == null) return Fail("item");
            }
            if (!Spend(u, req.Int("gold"), materials)) return Fail("cost");
            if (oldWeapon != null) { Unequip(u, oldWeapon.Code, false); u.Weapons.Remove(oldWeapon); }
            if (oldArmor != null) { Unequip(u, oldArmor.Code, true); u.Armors.Remove(oldArmor); }
            SetJob(u, kind, new SmithJob
            {
                Type = weapon ? "weapon" : "armor", Code = code, Name = item.Str("name"), Rating = item.Str(weapon ? "Grade" : "rating"),
                Info = item.Str(weapon ? "Weapon_ToolTip" : "info"), MinAtk = req.Float("min_atk"), MaxAtk = req.Float("max_atk"),
                Armor = req.Float("armor"), Health = req.Float("health"), RankExp = req.Float("rank_exp"), TotalTime = req.Int("total_time"), StartedAt = Now,
            });
            return OK(SmithState(u, kind));
        }

        /// <summary>One 숫돌 (making) or 코크스 (smelting) takes its speedups.tsv seconds off; the answer's code names the job.</summary>
        [Route("/BlackSmith/Set_BS_Shorten")]
        Reply SetBsShorten(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            string kind = req["kind"] == "making" ? "making" : "smelting", item;
            int seconds = SpeedUp(kind, out item);
            SmithJob job = JobOf(u, kind);
            if (job != null && u.Count(u.Materials, item) > 0)
            {
                u.AddCount(u.Materials, item, -1);
                job.Shortened += seconds;
            }
            return Code(kind, SmithState(u, kind));
        }

        /// <summary>The timer ran out (dia 0) or dia pays for the rest: the job is done and waits to be collected.</summary>
        [Route("/BlackSmith/Set_BS_Before_Complete")]
        Reply SetBsBeforeComplete(Req req)
        {
            UserState u = UserOf(req);
            SmithJob job = u == null ? null : JobOf(u, req["kind"]);
            if (job == null || !(job.Done || Pay(u, job, req.Int("dia")))) return Fail();
            job.Done = true;
            return OK(SmithState(u, req["kind"]));
        }

        /// <summary>How many weapons or armours the user holds (a bare number).</summary>
        [Route("/BlackSmith/Get_BS_InventoryCount")]
        Reply GetBsInventoryCount(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return OK(req["type"] == "armor" ? u.Armors.Count : u.Weapons.Count);
        }

        /// <summary>Collects a finished job: the item goes to the bag and its rank_exp to the smith.</summary>
        [Route("/BlackSmith/Set_BS_After_Complete")]
        Reply SetBsAfterComplete(Req req)
        {
            UserState u = UserOf(req);
            string kind = req["kind"];
            SmithJob job = u == null ? null : JobOf(u, kind);
            if (job == null || job.Remain(Now) > Rule("timer_tolerance")) return Fail();
            int id = job.Type == "weapon" ? AddWeapon(u, job.Code, job.MinAtk, job.MaxAtk).Id : AddArmor(u, job.Code, job.Armor).Id;
            u.SmithExp += job.RankExp;
            SetJob(u, kind, null);
            return OK(new JObj { { "rank_exp", job.RankExp }, { "type", job.Type }, { "code", job.Code }, { "id", id.ToString() } });
        }

        /// <summary>The rank-up to the next level (bs_rank.tsv: its gold, mat_1..4 and time); it needs the current level's exp, which it uses up.</summary>
        Row StartRankUp(UserState u)
        {
            Row now = Tables["bs_rank"].Find("level", u.SmithLevel.ToString());
            Row next = Tables["bs_rank"].Find("level", (u.SmithLevel + 1).ToString());
            if (next == null || u.RankJob != null || u.SmithExp < now.Int("exp")) return null;
            var materials = Enumerable.Range(1, 4).ToDictionary(MatCode, n => next.Int("rankup_mat_" + n));
            if (!Spend(u, next.Int("rankup_gold"), materials)) return null;
            u.SmithExp -= now.Int("exp");
            return next;
        }

        /// <summary>The next level, with its speed-up items (bs_rank.tsv reward_*, as Rank_LevelUpPopup shows them).</summary>
        void RankUp(UserState u)
        {
            Row r = Tables["bs_rank"].Find("level", (++u.SmithLevel).ToString());
            foreach (string code in new[] { "item_m_26", "item_m_27" }) u.AddCount(u.Materials, code, r.Int("reward_" + code));
        }

        [Route("/BlackSmith/Set_BS_Instant_RankComplete")]
        Reply SetBsInstantRankComplete(Req req)
        {
            UserState u = UserOf(req);
            Row next = u == null ? null : Tables["bs_rank"].Find("level", (u.SmithLevel + 1).ToString());
            int dia = req.Int("dia");
            if (next == null || dia < DiaFor(next.Int("rankup_time")) || dia > u.Dia || StartRankUp(u) == null) return Fail();
            u.Dia -= dia;
            RankUp(u);
            return OK(RankState(u));
        }

        [Route("/BlackSmith/Set_BS_Before_RankComplete")]
        Reply SetBsBeforeRankComplete(Req req)
        {
            UserState u = UserOf(req);
            Row next = u == null ? null : StartRankUp(u);
            if (next == null) return Fail();
            u.RankJob = new TimedJob { TotalTime = next.Int("rankup_time"), StartedAt = Now };
            return OK(RankState(u));
        }

        [Route("/BlackSmith/Set_BS_After_RankComplete")]
        Reply SetBsAfterRankComplete(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || u.RankJob == null || !Pay(u, u.RankJob, req.Int("dia"))) return Fail();
            u.RankJob = null;
            RankUp(u);
            return OK(RankState(u));
        }

        /// <summary>Breaks an item into one gem of its rating (bs_prices.tsv).</summary>
        [Route("/BlackSmith/Set_BS_Decomposition")]
        Reply SetBsDecomposition(Req req)
        {
            UserState u = UserOf(req);
            Row price = u == null ? null : TakeSmithItem(u, req);
            if (price == null) return Fail();
            u.AddCount(u.Materials, price.Str("decompose_code"), 1);
            return OK(u.Count(u.Materials, price.Str("decompose_code")));
        }

        /// <summary>Sells an item at its rating's price (bs_prices.tsv; weapon class 3 at the two-handed price).</summary>
        [Route("/BlackSmith/Set_BS_Sell")]
        Reply SetBsSell(Req req)
        {
            UserState u = UserOf(req);
            bool twoHanded = false;
            if (u != null && req["type"] == "weapon")
            {
                WeaponItem w = FindWeapon(u, req, "MinAtk", "MaxAtk");
                twoHanded = w != null && w.Type1 == 3;
            }
            Row price = u == null ? null : TakeSmithItem(u, req);
            if (price == null) return Fail();
            u.Gold += price.Int(twoHanded ? "sell_gold_two_handed" : "sell_gold");
            return OK(u.Gold);
        }

        /// <summary>Removes the item named by code and MinAtk/MaxAtk or armor; its rating's bs_prices.tsv row, or null.</summary>
        Row TakeSmithItem(UserState u, Req req)
        {
            string rating;
            if (req["type"] == "weapon")
            {
                WeaponItem w = FindWeapon(u, req, "MinAtk", "MaxAtk");
                if (w == null) return null;
                Unequip(u, w.Code, false);
                u.Weapons.Remove(w);
                rating = Tables["weapons"].Find("code", w.Code)?.Str("Grade");
            }
            else
            {
                ArmorItem a = FindArmor(u, req, "armor");
                if (a == null) return null;
                Unequip(u, a.Code, true);
                u.Armors.Remove(a);
                rating = Tables["armors"].Find("code", a.Code)?.Str("rating");
            }
            return Tables["bs_prices"].Find("rating", rating ?? "0");
        }
    }
}
