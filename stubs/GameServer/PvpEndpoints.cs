// Game server stand-in: the PvP ranking (protocol.md §2.10): every named user, ranked by PvP points.
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class GameServer
    {
        List<UserState> PvpRanking()
        {
            SeedWorld();
            return Users.Where(u => !string.IsNullOrEmpty(u.Nickname)).OrderByDescending(u => u.PvpPoint).ThenByDescending(u => u.Level).ThenBy(u => u.Id).ToList();
        }

        int CharLv(UserState u, string code)
        {
            OwnedCharacter c = u.Character(code);
            return c == null ? 0 : c.Lv;
        }

        /// <summary>user_totalRank is the PvP points; main and sub characters are the party.</summary>
        [Route("/PVP/GetAllUserInfo_PVP")]
        Reply GetAllUserInfoPvp(Req req)
        {
            return Ok(PvpRanking().Select((u, i) => new JObj
            {
                { "user_nickname", u.Nickname }, { "user_rank", i + 1 }, { "user_totalRank", u.PvpPoint.ToString() }, { "user_character", u.Leader },
                { "user_pvpticket", u.PvpTicket }, { "user_mainChar", u.Party[0] }, { "user_mainCharLv", CharLv(u, u.Party[0]) },
                { "user_subChar_1", u.Party[1] }, { "user_subChar_1_Lv", CharLv(u, u.Party[1]) },
                { "user_subChar_2", u.Party[2] }, { "user_subChar_2_Lv", CharLv(u, u.Party[2]) },
            }).ToList());
        }

        [Route("/PVP/GetAllUserParty_PVP")]
        Reply GetAllUserPartyPvp(Req req)
        {
            return Ok(PvpRanking().Select(u => new JObj
            {
                { "user_nickname", u.Nickname }, { "party1", u.Party[0] }, { "party2", u.Party[1] }, { "party3", u.Party[2] },
                { "party1_pos", u.PartyPos[0] }, { "party2_pos", u.PartyPos[1] }, { "party3_pos", u.PartyPos[2] },
            }).ToList());
        }
    }
}
