// Game server stand-in: user, login and account endpoints, log and coupon (protocol.md §2.1, §2.2).
using System;
using System.Linq;

namespace StandInServer
{
    public partial class GameServer
    {
        [Route("/Update/getServerInfo")]
        Reply GetServerInfo(Req req)
        {
            Row info = Tables["server_info"].Rows[0];
            return Ok(new JObj { { "is_live", info.Int("is_live") }, { "game_notice", info.Str("game_notice") }, { "user_nickname", "" } });
        }

        [Route("/user/login_user")]
        Reply LoginUser(Req req)
        {
            if (req["login_id"] == "" || req["login_type"] == "") return Fail("no login_id");
            UserState u = Users.FirstOrDefault(x => x.LoginType == req["login_type"] && x.LoginId == req["login_id"]);
            if (u == null) u = NewUser(req["login_type"], req["login_id"]);
            u.DeviceId = req["device_id"];
            u.Email = req["login_email"];
            u.Market = req["market"];
            u.OsType = req["os_type"];
            u.OsVer = req["os_ver"];
            u.AppVer = req["app_ver"];
            u.LastLogin = Now;
            return Ok(new JObj { { "user_id", u.Id.ToString() }, { "user_nickname", u.Nickname ?? "" }, { "user_character", u.Leader } });
        }

        /// <summary>A new account: the gold, dia, stones, items, equipment and starter party of starter.tsv.</summary>
        public UserState NewUser(string loginType, string loginId)
        {
            var u = new UserState { Id = Users.Count == 0 ? 1001 : Users.Max(x => x.Id) + 1, LoginType = loginType, LoginId = loginId, CreatedAt = Now };
            foreach (Row r in Tables["starter"].Rows)
            {
                switch (r.Str("kind"))
                {
                    case "gold": u.Gold += r.Int("count"); break;
                    case "dia": u.Dia += r.Int("count"); break;
                    case "summoner": u.Summoner += r.Int("count"); break;
                    case "point": u.Ability.Point += r.Int("count"); break;
                    case "material": u.AddCount(u.Materials, r.Str("code"), r.Int("count")); break;
                    case "puzzle": u.AddCount(u.Puzzles, r.Str("code"), r.Int("count")); break;
                    case "weapon":
                        WeaponItem w = AddWeapon(u, r.Str("code"));
                        if (u.Character(r.Str("equip")) != null) Equip(u.Character(r.Str("equip")), w, w.Type1);
                        break;
                    case "armor":
                        ArmorItem a = AddArmor(u, r.Str("code"));
                        if (u.Character(r.Str("equip")) != null) Equip(u.Character(r.Str("equip")), a);
                        break;
                    case "character":
                        u.Characters.Add(new OwnedCharacter { Code = r.Str("code") });
                        int slot = u.Party.ToList().IndexOf("");
                        if (slot >= 0) u.Party[slot] = r.Str("code");
                        if (u.Leader == "") u.Leader = r.Str("code");
                        break;
                }
            }
            Users.Add(u);
            return u;
        }

        [Route("/user/user_DeviceCheck")]
        Reply DeviceCheck(Req req)
        {
            UserState u = Users.FirstOrDefault(x => x.DeviceId == req["device_id"]);
            return u == null ? Code("not exist") : Ok(new JObj { { "user_id", u.Id.ToString() } });
        }

        [Route("/user/user_nick")]
        Reply UserNick(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            string nick = req["user_nickname"];
            UserState other = FindUserByNick(nick);
            if (nick == "" || (other != null && other != u)) return Code("fail", new JObj { { "user_nickname", u.Nickname ?? "" } });
            u.Nickname = nick;
            return Ok(new JObj { { "user_nickname", u.Nickname } });
        }

        [Route("/user/get_user_list")]
        Reply GetUserList(Req req)
        {
            return Ok(new JObj { { "nick_list", new JObj { { "user_nickname", Users.Where(u => u.Nickname != null).Select(u => (object)u.Nickname).ToList() } } } });
        }

        [Route("/user/get_user_account_level")]
        Reply GetUserAccountLevel(Req req) { return Ok(new JObj { { "user_list", Tables["user_levels"].Cols() } }); }

        [Route("/user/get_char_account_level")]
        Reply GetCharAccountLevel(Req req) { return Ok(new JObj { { "user_list", Tables["char_levels"].Cols() } }); }

        [Route("/user/get_user")]
        Reply GetUser(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return Ok(new JObj
            {
                { "gold", u.Gold }, { "dia", u.Dia }, { "summoner", u.Summoner }, { "user_lv", u.Level }, { "user_exp", u.Exp },
                { "max_ep_stage", u.MaxEpStage }, { "user_character", u.Leader }, { "point", u.Ability.Point },
                { "party1", u.Party[0] }, { "party2", u.Party[1] }, { "party3", u.Party[2] },
                { "party1_pos", u.PartyPos[0] }, { "party2_pos", u.PartyPos[1] }, { "party3_pos", u.PartyPos[2] },
            });
        }

        [Route("/user/Set_Max_ep_stage_Info")]
        Reply SetMaxEpStage(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            if (EpStageOrder(req["max_ep_stage"]) > EpStageOrder(u.MaxEpStage)) u.MaxEpStage = req["max_ep_stage"];
            return Ok(new JObj { { "max_ep_stage", u.MaxEpStage } });
        }

        /// <summary>"E_S" as one comparable number; -1 when it is not of that form.</summary>
        static int EpStageOrder(string epStage)
        {
            string[] parts = epStage.Split('_');
            int e, s;
            if (parts.Length != 2 || !int.TryParse(parts[0], out e) || !int.TryParse(parts[1], out s)) return -1;
            return e * 1000 + s;
        }

        /// <summary>gold, dia and summoner are added (the client has already added them locally); level, exp and max_ep_stage are set.</summary>
        [Route("/user/Set_UserInfo")]
        [Route("/User/Set_UserInfo")]
        Reply SetUserInfo(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            u.Gold += req.Int("gold");
            u.Dia += req.Int("dia");
            u.Summoner += req.Int("summoner");
            SetLevel(u, req.Int("user_lv", u.Level), req.Int("user_exp", u.Exp));
            if (EpStageOrder(req["max_ep_stage"]) > EpStageOrder(u.MaxEpStage)) u.MaxEpStage = req["max_ep_stage"];
            if (req.Has("point")) u.Ability.Point = req.Int("point");
            return Ok(new JObj { { "gold", u.Gold }, { "dia", u.Dia }, { "summoner", u.Summoner }, { "user_lv", u.Level }, { "user_exp", u.Exp }, { "max_ep_stage", u.MaxEpStage } });
        }

        /// <summary>Sets the account level and exp; each level gained grants that level's ability points (user_levels.tsv).</summary>
        void SetLevel(UserState u, int level, int exp)
        {
            for (int lv = u.Level + 1; lv <= level; lv++)
            {
                Row r = Tables["user_levels"].Find("user_level", lv.ToString());
                if (r != null) u.Ability.Point += r.Int("point");
            }
            u.Level = Math.Max(1, level);
            u.Exp = exp;
        }

        [Route("/user/Set_Party")]
        Reply SetParty(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            for (int i = 0; i < 3; i++)
            {
                string code = req["party" + (i + 1)];
                if (code != "" && u.Character(code) == null) return Fail("not owned " + code);
                u.Party[i] = code;
                u.PartyPos[i] = req.Int("party" + (i + 1) + "_pos", u.PartyPos[i]);
            }
            return Ok(new JObj
            {
                { "party1", u.Party[0] }, { "party2", u.Party[1] }, { "party3", u.Party[2] },
                { "party1_pos", u.PartyPos[0] }, { "party2_pos", u.PartyPos[1] }, { "party3_pos", u.PartyPos[2] },
            });
        }

        [Route("/user/Set_leader")]
        Reply SetLeader(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || u.Character(req["code"]) == null) return Fail();
            u.Leader = req["code"];
            return Ok(u.Leader);
        }

        [Route("/user/set_point")]
        Reply SetPoint(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            u.Ability.Point = req.Int("user_point");
            return Ok(u.Ability.Point.ToString());
        }

        /// <summary>No text message leaves this machine; the request is only acknowledged.</summary>
        [Route("/user/sendSMS")]
        Reply SendSms(Req req) { return req["to_Number"] == "" ? Fail() : Ok(req["to_Number"]); }

        /// <summary>The client's LogInput runs its callback only when the whole body is "success".</summary>
        [Route("/Log/setLogData")]
        Reply SetLogData(Req req)
        {
            UserState u = UserOf(req);
            if (u != null) u.Log.Add(Now.ToString("s") + "\t" + req["type"] + "\t" + req["etc"]);
            return new Reply("success") { RawBody = "success" };
        }

        [Route("/Coupon/user_CouponCheck")]
        Reply CouponCheck(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            Row coupon = Tables["coupons"].Find("coupon", req["coupon"]);
            if (coupon == null) return Code("coupon not exist", "");
            // "coupon insert yet": this user has had its reward; "coupon no insert": the coupon is used up by others.
            if (u.CouponsUsed.Contains(coupon.Str("coupon"))) return Code("coupon insert yet", "");
            int uses = Users.Count(x => x.CouponsUsed.Contains(coupon.Str("coupon")));
            if (coupon.Int("max_uses") > 0 && uses >= coupon.Int("max_uses")) return Code("coupon no insert", "");
            u.CouponsUsed.Add(coupon.Str("coupon"));
            return Ok(coupon.Str("reward"));
        }
    }
}
