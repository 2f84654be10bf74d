// Game server stand-in: the player market (protocol.md §2.9). Bought and returned items, and the seller's gold, travel by mail.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public class Listing
    {
        public int Id, SellerId, ItemType1, AttackMin, AttackMax, Defence, Price;
        public string SellerNickname, ItemCode, ItemName, ItemGrade, ItemInfo;
        /// <summary>1 once bought.</summary>
        public int Sell;
        public string BuyUsername = "";
        public DateTime ListedAt;
    }

    public partial class GameServer
    {
        public readonly List<Listing> Listings = new List<Listing>();

        public Listing NewListing(UserState seller, string code, int min, int max, int defence, int price)
        {
            JObj info = ItemInfo(code);
            var l = new Listing
            {
                Id = NextId(), SellerId = seller.Id, SellerNickname = seller.Nickname, ItemCode = code, ItemName = (string)info["item_name"],
                ItemGrade = (string)info["item_grade"], ItemType1 = (int)info["item_type1"], ItemInfo = (string)info["item_info"],
                AttackMin = min, AttackMax = max, Defence = defence, Price = price, ListedAt = Now,
            };
            Listings.Add(l);
            return l;
        }

        /// <summary>An item of the weapon or armor table in the market's names; null for an unknown code.</summary>
        JObj ItemInfo(string code)
        {
            Row w = Tables["weapons"].Find("code", code), a = Tables["armors"].Find("code", code);
            if (w != null)
                return new JObj
                {
                    { "item_code", code }, { "item_name", w.Str("name") }, { "item_grade", w.Str("Grade") }, { "item_type1", w.Int("type1") },
                    { "item_info", w.Str("Weapon_ToolTip") }, { "item_attack_min", w.Int("MinAtk") }, { "item_attack_max", w.Int("MaxAtk") }, { "item_defence", 0 },
                };
            if (a != null)
                return new JObj
                {
                    { "item_code", code }, { "item_name", a.Str("name") }, { "item_grade", a.Str("rating") }, { "item_type1", 0 },
                    { "item_info", a.Str("info") }, { "item_attack_min", 0 }, { "item_attack_max", 0 }, { "item_defence", a.Int("armor") },
                };
            return null;
        }

        /// <summary>Every listing, sold and expired ones too; upload_time is the seconds since listing (the client expires it at 259200).</summary>
        [Route("/Market/Get_MarketItemList")]
        Reply GetMarketItemList(Req req)
        {
            SeedWorld();
            return Ok(Listings.Select(l => new JObj
            {
                { "id", l.Id }, { "item_code", l.ItemCode }, { "item_name", l.ItemName }, { "item_grade", l.ItemGrade }, { "item_type1", l.ItemType1 },
                { "item_attack_min", l.AttackMin }, { "item_attack_max", l.AttackMax }, { "item_defence", l.Defence }, { "item_price", l.Price },
                { "item_info", l.ItemInfo }, { "uploaduser_nickname", l.SellerNickname }, { "uploaduser_id", l.SellerId.ToString() },
                { "buy_username", l.BuyUsername }, { "sell", l.Sell }, { "upload_time", (int)(Now - l.ListedAt).TotalSeconds },
            }).ToList());
        }

        /// <summary>The listed item has already left the bag (Set_InvenItemDelete); the name, grade and info come from the item table.</summary>
        [Route("/Market/Set_MarketAddItem")]
        Reply SetMarketAddItem(Req req)
        {
            SeedWorld();
            UserState u = FindUser(req["uploaduser_id"]);
            if (u == null || ItemInfo(req["item_code"]) == null || req.Int("item_price") <= 0) return Fail();
            return Ok(NewListing(u, req["item_code"], req.Int("item_attack_min"), req.Int("item_attack_max"), req.Int("item_defence"), req.Int("item_price")).Id);
        }

        /// <summary>Cancel, collect an expired listing, or settle a sold one.</summary>
        [Route("/Market/Set_DeleteItem")]
        Reply SetDeleteItem(Req req)
        {
            SeedWorld();
            return Listings.RemoveAll(l => l.Id.ToString() == req["item_id"]) > 0 ? Ok(req["item_id"]) : Fail();
        }

        /// <summary>"success" while it can be bought, "sold" once bought, "expired" after market_seconds, "fail" when gone.</summary>
        [Route("/Market/Get_SellCheck")]
        Reply GetSellCheck(Req req)
        {
            SeedWorld();
            Listing l = Listings.FirstOrDefault(x => x.Id.ToString() == req["id"]);
            if (l == null) return Fail();
            if (l.Sell == 1) return Code("sold");
            if ((Now - l.ListedAt).TotalSeconds >= Rule("market_seconds")) return Code("expired");
            return Ok(l.Id);
        }

        [Route("/Market/Set_Sell")]
        Reply SetSell(Req req)
        {
            SeedWorld();
            Listing l = Listings.FirstOrDefault(x => x.Id.ToString() == req["id"]);
            if (l == null || l.Sell == 1) return Fail();
            l.Sell = 1;
            l.BuyUsername = req["buy_username"];
            return Ok(l.Id);
        }

        /// <summary>Mails the item to user_id: a purchase (gold = the price, paid by that user) or a listing taken back (gold 0).</summary>
        [Route("/Market/Set_PurchaseOK")]
        Reply SetPurchaseOK(Req req)
        {
            UserState u = UserOf(req);
            int gold = req.Int("gold");
            if (u == null || ItemInfo(req["item_code"]) == null || gold < 0) return Fail();
            if (u.Gold < gold) return Code("gold");
            u.Gold -= gold;
            SendMail(u, new Mail
            {
                ItemCode = req["item_code"], ItemName = req["item_name"], ItemGrade = req["item_grade"], ItemType1 = req.Int("item_type1"),
                MinAttack = req.Float("item_min_attack"), MaxAttack = req.Float("item_max_attack"), Defense = req.Float("item_defense"),
                Count = 1, PostUserName = req["post_user_name"],
            });
            return Ok(u.Gold);
        }

        /// <summary>The seller's share of a sold listing, by mail.</summary>
        [Route("/Market/Set_GoldSend")]
        Reply SetGoldSend(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || req.Int("gold") < 0) return Fail();
            Mail m = ItemMail("item_m_01");
            m.Gold = req.Int("gold");
            m.PostUserName = req["post_user_name"];
            SendMail(u, m);
            return Ok(m.Id);
        }

        [Route("/Market/Get_MyItem_Weapon")]
        Reply GetMyItemWeapon(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return Ok(u.Weapons.Select(w => new JObj { { "id", w.Id }, { "code", w.Code }, { "maximum_damage", w.MaxDamage }, { "minimal_damage", w.MinDamage }, { "type1", w.Type1 } }).ToList());
        }

        [Route("/Market/Get_MyItem_Armor")]
        Reply GetMyItemArmor(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return Ok(u.Armors.Select(a => new JObj { { "id", a.Id }, { "code", a.Code }, { "armor", a.Armor } }).ToList());
        }

        /// <summary>The table info of item_code, or of every item of item_type (0 weapons, 1 armor) when no code is given.</summary>
        [Route("/Market/Get_ItemInfo")]
        Reply GetItemInfo(Req req)
        {
            IEnumerable<string> codes = req["item_code"] != "" ? new[] { req["item_code"] }
                : Tables[req.Int("item_type") == 1 ? "armors" : "weapons"].Rows.Select(r => r.Str("code"));
            return Ok(codes.Select(ItemInfo).Where(i => i != null).ToList());
        }

        /// <summary>Takes a bag item out for listing: no user is sent, the row id (unique on this server) names it; type 0 weapon, 1 armor.</summary>
        [Route("/Market/Set_InvenItemDelete")]
        Reply SetInvenItemDelete(Req req)
        {
            foreach (UserState u in Users)
            {
                WeaponItem w = req.Int("type") == 0 ? u.Weapons.FirstOrDefault(x => x.Id.ToString() == req["item_id"]) : null;
                ArmorItem a = req.Int("type") == 1 ? u.Armors.FirstOrDefault(x => x.Id.ToString() == req["item_id"]) : null;
                if (w != null) { Unequip(u, w.Code, false); u.Weapons.Remove(w); return Ok(req["item_id"]); }
                if (a != null) { Unequip(u, a.Code, true); u.Armors.Remove(a); return Ok(req["item_id"]); }
            }
            return Fail();
        }
    }
}
