// Game server stand-in: timed jobs (altar, blacksmith), their dia price, and the costs they spend.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    /// <summary>A job that ends total_time seconds after its start, sooner by what was shortened, or at once when paid.</summary>
    public class TimedJob
    {
        public int TotalTime, Shortened;
        public DateTime StartedAt;
        /// <summary>Finished early (paid with dia, or its timer reported done).</summary>
        public bool Done;

        public int Remain(DateTime now)
        {
            if (Done) return 0;
            return Math.Max(0, TotalTime - (int)(now - StartedAt).TotalSeconds - Shortened);
        }
    }

    public partial class GameServer
    {
        /// <summary>The altar's and the blacksmith's mat_1..mat_13, by the names the client finds them by.</summary>
        static readonly string[] MaterialNames =
        {
            "철 광석", "마법 가루", "미스릴 광석", "영혼의 파편", "생명의 씨앗", "화룡의 발톱", "전류 방출 장치",
            "생명의 꽃", "화룡의 뿔", "마법공학 코어", "숲의 정수", "불의 정수", "번개의 정수",
        };

        /// <summary>A value of rules.tsv.</summary>
        public int Rule(string name) { return Tables["rules"].Find("rule", name).Int("value"); }

        /// <summary>The material code of mat_n (1..13).</summary>
        string MatCode(int n) { return MaterialCodeOf(MaterialNames[n - 1]); }

        string MaterialCodeOf(string name) { return Tables["materials"].Find("name", name).Str("code"); }

        /// <summary>Takes gold and materials (code -> count) only if the user has them all; no negative costs.</summary>
        static bool Spend(UserState u, int gold, Dictionary<string, int> materials)
        {
            if (gold < 0 || u.Gold < gold || materials.Any(m => m.Value < 0 || u.Count(u.Materials, m.Key) < m.Value)) return false;
            u.Gold -= gold;
            foreach (var m in materials) u.AddCount(u.Materials, m.Key, -m.Value);
            return true;
        }

        /// <summary>
        /// Finishing a job: dia must cover the time left (the client's own price, see DiaFor), so dia 0 passes once the
        /// timer has run out. The client's countdown ticks once at the start, so it may end timer_tolerance seconds early.
        /// </summary>
        bool Pay(UserState u, TimedJob job, int dia)
        {
            int left = Math.Max(0, job.Remain(Now) - Rule("timer_tolerance"));
            if (dia < DiaFor(left) || dia > u.Dia) return false;
            u.Dia -= dia;
            return true;
        }

        /// <summary>The dia that finishes a job with this many seconds left, as AlterScene/BlackSmithScene.GetUseDia price it.</summary>
        public static int DiaFor(int seconds)
        {
            if (seconds > 86400) return (int)(0.0014274692f * (seconds - 86400) + 260f);
            if (seconds > 3600) return (int)(0.0028985508f * (seconds - 3600) + 20f);
            if (seconds > 60) return (int)(0.0053672316f * (seconds - 60) + 1f);
            return seconds > 0 ? 1 : 0;
        }

        /// <summary>The seconds one speed-up item of speedups.tsv takes off a job of this kind; the item's code in code.</summary>
        int SpeedUp(string kind, out string code)
        {
            Row r = Tables["speedups"].Find("kind", kind);
            code = r == null ? "" : MaterialCodeOf(r.Str("item"));
            return r == null ? 0 : r.Int("seconds");
        }
    }
}
