// Game server stand-in: the stage screen's look-ups and the friend helper's cooldown (protocol.md §2.6).
using System.Linq;

namespace StandInServer
{
    public partial class GameServer
    {
        [Route("/Stage/Get_CharacterInfo")]
        Reply GetCharacterInfo(Req req) { return Ok(Tables["characters"].Rows.Select(r => r.ToJObj("code", "name", "info")).ToList()); }

        /// <summary>Names and descriptions of the items usable in a stage (the consumables).</summary>
        [Route("/Stage/Get_InvenItem_Info")]
        Reply GetInvenItemInfo(Req req)
        {
            return Ok(Tables["materials"].Rows.Where(r => r.Str("type") == "소모품").Select(r => r.ToJObj("code", "name", "info")).ToList());
        }

        [Route("/Stage/Get_Stage_Infos_Item")]
        Reply GetStageInfosItem(Req req)
        {
            return Ok(Tables["stage_rewards"].Rows.Where(r => r.Str("episode") == req["episode"] && r.Str("stage") == req["stage"]).Select(r => r.ToJObj()).ToList());
        }

        [Route("/Stage/Get_Stage_Infos_Monster")]
        Reply GetStageInfosMonster(Req req)
        {
            return Ok(Tables["stage_monsters"].Rows.Where(r => r.Str("episode") == req["episode"] && r.Str("stage") == req["stage"]).Select(r => r.ToJObj()).ToList());
        }

        /// <summary>
        /// Marks the friend (by nickname) as used (use=1) or usable again (use=0) as the user's stage helper.
        /// The friend list is kept by the social part, which implements SetFriendUse.
        /// </summary>
        [Route("/Stage/Set_FriendUseTime")]
        Reply SetFriendUseTime(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Ok("");
            UserState friend = FindUserByNick(req["friend_name"]);
            if (friend == null) return Fail();
            bool done = false;
            SetFriendUse(u, friend, req.Int("use"), ref done);
            return done ? Ok(req.Int("use").ToString()) : Fail();
        }

        /// <summary>Sets the helper state of u's friend row for friend; done = there was such a row.</summary>
        partial void SetFriendUse(UserState u, UserState friend, int use, ref bool done);
    }
}
