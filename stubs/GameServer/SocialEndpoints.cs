// Game server stand-in: friends (protocol.md §2.7, the path keeps the game's "/Soical"), and the other players of seed_users.tsv.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class UserState
    {
        /// <summary>One row per other user; a request or friendship is kept on both sides (Send/Receive, Friend/Friend).</summary>
        public List<Friend> Friends = new List<Friend>();
        public int PvpPoint = 1000, PvpTicket = 5;
    }

    public class Friend
    {
        public int FriendId;
        /// <summary>"Send", "Receive" or "Friend".</summary>
        public string Type;
        /// <summary>1 while the friend rests after helping in a stage, until ResetAt.</summary>
        public int Use;
        public DateTime ResetAt;
    }

    public partial class GameServer
    {
        bool seeded;

        /// <summary>Adds the other players (seed_users.tsv) and their market listings once; friends, market and PvP call it.</summary>
        public void SeedWorld()
        {
            if (seeded) return;
            seeded = true;
            foreach (Row r in Tables["seed_users"].Rows)
            {
                var u = new UserState
                {
                    Id = r.Int("id"), Nickname = r.Str("nickname"), Level = r.Int("level"), CreatedAt = Now,
                    LastLogin = Now.AddMinutes(-r.Int("last_login_min")), PvpPoint = r.Int("pvp_point"), PvpTicket = r.Int("pvp_ticket"),
                };
                for (int i = 0; i < 3; i++)
                {
                    string code = r.Str("party" + (i + 1));
                    if (code == "") continue;
                    u.Characters.Add(new OwnedCharacter { Code = code, Lv = r.Int("party" + (i + 1) + "_lv") });
                    u.Party[i] = code;
                }
                u.Leader = u.Party[0];
                Users.Add(u);
            }
            foreach (Row r in Tables["market_listings"].Rows)
            {
                Listing l = NewListing(FindUser(r.Str("seller_id")), r.Str("item_code"), r.Int("item_min_attack"), r.Int("item_max_attack"), r.Int("item_defence"), r.Int("item_price"));
                l.ListedAt = Now.AddHours(-r.Int("age_hours"));
            }
        }

        /// <summary>What the friend screens show of another user.</summary>
        JObj Profile(UserState other, JObj row)
        {
            OwnedCharacter leader = other.Character(other.Leader);
            row.Add("user_nickname", other.Nickname ?? "");
            row.Add("user_lv", other.Level);
            row.Add("user_character", other.Leader);
            row.Add("user_character_lv", leader == null ? 1 : leader.Lv);
            row.Add("login_date", (int)Math.Min(int.MaxValue, (Now - other.LastLogin).TotalSeconds));
            return row;
        }

        /// <summary>Another user as a search or suggestion row: user_id is that user, whom an invite names.</summary>
        JObj Candidate(UserState other) { return Profile(other, new JObj { { "user_id", other.Id.ToString() }, { "friend_id", other.Id.ToString() } }); }

        Friend Relation(UserState u, UserState other) { return u.Friends.FirstOrDefault(f => f.FriendId == other.Id); }

        /// <summary>The friends list of the social screen and of the stage helper; profile fields describe the friend.</summary>
        [Route("/Soical/RefreshFriend")]
        Reply RefreshFriend(Req req)
        {
            SeedWorld();
            UserState u = UserOf(req);
            if (u == null) return Fail();
            var rows = new List<JObj>();
            foreach (Friend f in u.Friends)
            {
                UserState other = FindUser(f.FriendId.ToString());
                if (other == null) continue;
                bool resting = f.Use == 1 && f.ResetAt > Now;
                JObj row = Profile(other, new JObj { { "type", f.Type }, { "user_id", u.Id.ToString() }, { "friend_id", other.Id.ToString() } });
                row.Add("friend_use", resting ? 1 : 0);
                // Seconds since the rest ends, negative while resting: the stage helper counts down from its negation.
                row.Add("friend_resettime", resting ? (int)(Now - f.ResetAt).TotalSeconds : 0);
                rows.Add(row);
            }
            return Ok(rows);
        }

        /// <summary>Suggestions: named users not yet in the list, closest in level first (the client shows 6).</summary>
        [Route("/Soical/GetEqualsFriend")]
        Reply GetEqualsFriend(Req req)
        {
            SeedWorld();
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return Ok(Users.Where(o => o != u && !string.IsNullOrEmpty(o.Nickname) && Relation(u, o) == null)
                .OrderBy(o => Math.Abs(o.Level - u.Level)).ThenBy(o => o.Id).Take(6).Select(Candidate).ToList());
        }

        /// <summary>A user by exact nickname; none found is "success" with no result_data (the client then says so).</summary>
        [Route("/Soical/FindFriend")]
        Reply FindFriend(Req req)
        {
            SeedWorld();
            UserState other = FindUserByNick(req["nickname"]);
            return other == null ? Code("success") : Ok(Candidate(other));
        }

        /// <summary>Before an invite: "success" when free to ask, else the row's type, or "fail not friend_id".</summary>
        [Route("/Soical/GetFriend")]
        Reply GetFriend(Req req)
        {
            SeedWorld();
            UserState u = UserOf(req), other = FindUser(req["friend_id"]);
            if (u == null || other == null || other == u) return Code("fail not friend_id");
            Friend f = Relation(u, other);
            return f == null ? Ok(other.Id.ToString()) : Code(f.Type, other.Id.ToString());
        }

        [Route("/Soical/SendFriend")]
        Reply SendFriend(Req req)
        {
            SeedWorld();
            UserState u = UserOf(req), other = FindUser(req["friend_id"]);
            if (u == null || other == null || other == u || Relation(u, other) != null) return Fail();
            if (other.Friends.Count >= Rule("friend_limit")) return Code("full");
            if (u.Friends.Count >= Rule("friend_limit")) return Fail("my list is full");
            u.Friends.Add(new Friend { FriendId = other.Id, Type = "Send" });
            other.Friends.Add(new Friend { FriendId = u.Id, Type = "Receive" });
            return Ok(other.Id.ToString());
        }

        /// <summary>Accepting a received request makes both rows "Friend".</summary>
        [Route("/Soical/ActiveFriend")]
        Reply ActiveFriend(Req req)
        {
            SeedWorld();
            UserState u = UserOf(req), other = FindUser(req["friend_id"]);
            Friend mine = u == null || other == null ? null : Relation(u, other);
            Friend theirs = mine == null ? null : Relation(other, u);
            if (mine == null || mine.Type != "Receive" || theirs == null) return Fail();
            if (u.Friends.Count(f => f.Type == "Friend") >= Rule("friend_limit") || other.Friends.Count(f => f.Type == "Friend") >= Rule("friend_limit"))
                return Code("full");
            mine.Type = theirs.Type = "Friend";
            return Ok(other.Id.ToString());
        }

        /// <summary>Cancel, reject and delete: both rows go.</summary>
        [Route("/Soical/DeleteFriend")]
        Reply DeleteFriend(Req req)
        {
            SeedWorld();
            UserState u = UserOf(req), other = FindUser(req["friend_id"]);
            if (u == null || other == null || Relation(u, other) == null) return Fail();
            u.Friends.RemoveAll(f => f.FriendId == other.Id);
            other.Friends.RemoveAll(f => f.FriendId == u.Id);
            return Ok(other.Id.ToString());
        }

        /// <summary>Used as a stage helper (use 1) the friend rests friend_cooldown seconds; use 0 ends the rest.</summary>
        partial void SetFriendUse(UserState u, UserState friend, int use, ref bool done)
        {
            Friend f = Relation(u, friend);
            if (f == null || f.Type != "Friend") return;
            f.Use = use == 1 ? 1 : 0;
            f.ResetAt = f.Use == 1 ? Now.AddSeconds(Rule("friend_cooldown")) : Now;
            done = true;
        }
    }
}
