// Game server stand-in: the account's trait levels (ability) and their table (protocol.md §2.14).
using System.Linq;

namespace StandInServer
{
    public partial class GameServer
    {
        public const int AbilityMaxLevel = 30;

        /// <summary>One row per trait level from level 1; the client puts null in front, so row n-1 is level n.</summary>
        [Route("/User/Get_AllAbility")]
        Reply GetAllAbility(Req req) { return OK(Tables["abilities"].Rows.Select(r => r.ToJObj()).ToList()); }

        [Route("/User/Get_Ability")]
        Reply GetAbility(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(AbilityObject(u.Ability));
        }

        /// <summary>
        /// The client sends absolute levels and the points left. Levels go from 0 to 30, never down, and
        /// levels plus points stay what the user had.
        /// </summary>
        [Route("/User/Set_Ability")]
        Reply SetAbility(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            AbilityLevels a = u.Ability;
            var next = new AbilityLevels
            {
                Power = req.Int("power"), Agility = req.Int("agility"), Intellect = req.Int("intellect"), Percent = req.Int("percent"),
                Damage = req.Int("damage"), Health = req.Int("health"), Defense = req.Int("defense"), Point = req.Int("point"),
            };
            int[] before = Levels(a), after = Levels(next);
            bool valid = next.Point >= 0 && Enumerable.Range(0, 7).All(i => after[i] >= before[i] && after[i] <= AbilityMaxLevel)
                && after.Sum() + next.Point == before.Sum() + a.Point;
            if (!valid) return Fail("bad ability");
            u.Ability = next;
            return OK(AbilityObject(next));
        }

        static int[] Levels(AbilityLevels a) { return new[] { a.Power, a.Agility, a.Intellect, a.Percent, a.Damage, a.Health, a.Defense }; }

        static JObj AbilityObject(AbilityLevels a)
        {
            return new JObj
            {
                { "point", a.Point }, { "power", a.Power }, { "agility", a.Agility }, { "intellect", a.Intellect },
                { "percent", a.Percent }, { "damage", a.Damage }, { "health", a.Health }, { "defense", a.Defense },
            };
        }
    }
}
