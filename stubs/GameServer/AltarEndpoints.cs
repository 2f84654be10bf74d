// Game server stand-in: the altar ("/Alter", protocol.md §2.12): grade-up and summon jobs, puzzle pieces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class UserState
    {
        /// <summary>The running grade-up and summon, or null.</summary>
        public AltarJob GradeJob, SummonJob;
    }

    public class AltarJob : TimedJob
    {
        /// <summary>The character shown on the job's card, and the one granted when it ends.</summary>
        public string Code, Grant;
        /// <summary>"character", or the summon stones given instead (the character was owned).</summary>
        public string Reward;
    }

    public partial class GameServer
    {
        static string GradeLetter(string code) { return "NRUL"[Math.Max(0, GradeOf(code))].ToString(); }

        string CharName(string code)
        {
            Row c = Tables["characters"].Find("code", code);
            return c == null ? "" : c.Str("name");
        }

        JObj AltarState(AltarJob job, DateTime now)
        {
            if (job == null) return new JObj { { "result", false }, { "code", "" }, { "name", "" }, { "total_time", 0 }, { "remain_time", 0 } };
            return new JObj { { "result", true }, { "code", job.Code }, { "name", CharName(job.Code) }, { "total_time", job.TotalTime }, { "remain_time", job.Remain(now) } };
        }

        static List<JObj> CharacterRows(UserState u)
        {
            return u.Characters.Select(c => new JObj { { "code", c.Code }, { "lv", c.Lv }, { "exp", c.Exp }, { "rating", GradeOf(c.Code).ToString() } }).ToList();
        }

        static List<JObj> PieceRows(UserState u)
        {
            return u.Puzzles.Select(p => new JObj { { "code", p.Code }, { "rating", GradeOf(p.Code).ToString() }, { "count", p.Count } }).ToList();
        }

        /// <summary>Every character with its grade letter; grade-up targets are found by code with the letter raised.</summary>
        [Route("/Alter/getAllCharacter")]
        Reply AlterAllCharacter(Req req)
        {
            return OK(Tables["characters"].Rows.Select(r => new JObj
            {
                { "code", r.Str("code") }, { "name", r.Str("name") }, { "grade", GradeLetter(r.Str("code")) }, { "rating", r.Str("rating") },
                { "type1", r.Str("type1") }, { "power", Json.Cell(r.Str("power")) }, { "agility", Json.Cell(r.Str("agility")) }, { "intellect", Json.Cell(r.Str("intellect")) },
            }).ToList());
        }

        [Route("/Alter/Get_AM_Upgrade")]
        Reply GetAmUpgrade(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(AltarState(u.GradeJob, Now));
        }

        [Route("/Alter/Get_AM_Summon")]
        Reply GetAmSummon(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(AltarState(u.SummonJob, Now));
        }

        [Route("/Alter/Get_AU_Character")]
        Reply GetAuCharacter(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(CharacterRows(u));
        }

        /// <summary>
        /// Starts a grade-up: spends the gold and materials sent (mat_1..4, mat_11..13), and the current character goes
        /// (with its equipment) into the job. It must be owned and out of the party, and next_code must be its next grade.
        /// </summary>
        [Route("/Alter/Set_AU_Upgrade")]
        Reply SetAuUpgrade(Req req)
        {
            UserState u = UserOf(req);
            if (u == null || u.GradeJob != null) return Fail();
            string current = req["current_code"], next = req["next_code"];
            int grade = GradeOf(current);
            OwnedCharacter c = u.Character(current);
            if (c == null || grade < 0 || grade >= 3 || u.Party.Contains(current) || Tables["characters"].Find("code", next) == null
                || next != current.Substring(0, current.Length - 1) + "NRUL"[grade + 1])
                return Fail();
            var materials = new[] { 1, 2, 3, 4, 11, 12, 13 }.ToDictionary(MatCode, n => req.Int("mat_" + n + "_cost"));
            if (!Spend(u, req.Int("gold"), materials)) return Fail("cost");
            u.Characters.Remove(c);
            if (u.Leader == current) u.Leader = u.Characters.Count > 0 ? u.Characters[0].Code : "";
            u.GradeJob = new AltarJob { Code = current, Grant = next, Reward = req["reward"], TotalTime = req.Int("total_time"), StartedAt = Now };
            return OK(CharacterRows(u));
        }

        /// <summary>Starts a summon: spends the gold and one of each of the character's 9 pieces.</summary>
        [Route("/Alter/Set_AS_Summon")]
        Reply SetAsSummon(Req req)
        {
            UserState u = UserOf(req);
            string code = req["code"];
            if (u == null || u.SummonJob != null || Tables["characters"].Find("code", code) == null) return Fail();
            if (Enumerable.Range(1, 9).Any(n => u.Count(u.Puzzles, code + "_" + n) < 1)) return Fail("pieces");
            if (!Spend(u, req.Int("gold"), new Dictionary<string, int>())) return Fail("gold");
            for (int n = 1; n <= 9; n++) u.AddCount(u.Puzzles, code + "_" + n, -1);
            u.SummonJob = new AltarJob { Code = code, Grant = code, Reward = req["reward"], TotalTime = req.Int("total_time"), StartedAt = Now };
            return OK(PieceRows(u));
        }

        [Route("/Alter/Set_AM_UpgradeInstant")]
        Reply SetAmUpgradeInstant(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            Reply r = FinishAltarJob(u, u.GradeJob, req.Int("dia"));
            if (r.Code != "fail") u.GradeJob = null;
            return r;
        }

        [Route("/Alter/Set_AM_SummonInstant")]
        Reply SetAmSummonInstant(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            Reply r = FinishAltarJob(u, u.SummonJob, req.Int("dia"));
            if (r.Code != "fail") u.SummonJob = null;
            return r;
        }

        /// <summary>"character" with the new character list, or the stones given instead as a bare number.</summary>
        Reply FinishAltarJob(UserState u, AltarJob job, int dia)
        {
            if (job == null || !Pay(u, job, dia)) return Fail();
            if (job.Reward == "character")
            {
                if (u.Character(job.Grant) == null) u.Characters.Add(new OwnedCharacter { Code = job.Grant });
                return Code("character", CharacterRows(u));
            }
            int stones;
            int.TryParse(job.Reward, out stones);
            u.Summoner += Math.Max(0, stones);
            return OK(Math.Max(0, stones));
        }

        /// <summary>One 마나 촉매제 (grade) or 모래시계 (summon) takes its speedups.tsv seconds off; the answer's code names the job.</summary>
        [Route("/Alter/Set_AM_Shorten")]
        Reply SetAmShorten(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            bool grade = req["kind"] == "grade";
            AltarJob job = grade ? u.GradeJob : u.SummonJob;
            string item;
            int seconds = SpeedUp(grade ? "grade" : "summon", out item);
            if (job != null && u.Count(u.Materials, item) > 0)
            {
                u.AddCount(u.Materials, item, -1);
                job.Shortened += seconds;
            }
            return Code(grade ? "grade" : "summon", AltarState(job, Now));
        }

        [Route("/Alter/Get_Ad_Puzzle")]
        Reply GetAdPuzzle(Req req)
        {
            UserState u = UserOf(req);
            return u == null ? Fail() : OK(PieceRows(u));
        }

        /// <summary>Every duplicate piece becomes stones (summon_rates.tsv piece_stones); the stones gained are the result_code.</summary>
        [Route("/Alter/Set_Ad_Puzzle")]
        Reply SetAdPuzzle(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            int stones = 0;
            foreach (Counted p in u.Puzzles.Where(p => p.Count > 1))
            {
                stones += (p.Count - 1) * Tables["summon_rates"].Find("grade", GradeLetter(p.Code)).Int("piece_stones");
                p.Count = 1;
            }
            u.Summoner += stones;
            return Code(stones.ToString(), PieceRows(u));
        }

        /// <summary>Buys one piece with summon stones at the altar.tsv price of its grade (N pieces are not sold).</summary>
        [Route("/Alter/Set_AS_PuzzlePiece")]
        Reply SetAsPuzzlePiece(Req req)
        {
            UserState u = UserOf(req);
            string code = req["buy_code"];
            int cut = code.LastIndexOf('_'), n;
            if (u == null || cut <= 0 || !int.TryParse(code.Substring(cut + 1), out n) || n < 1 || n > 9
                || Tables["characters"].Find("code", code.Substring(0, cut)) == null)
                return Fail();
            int cost = Tables["altar"].Find("grade", GradeLetter(code)).Int("piece_cost");
            if (cost <= 0 || u.Summoner < cost) return Fail("stones");
            u.Summoner -= cost;
            u.AddCount(u.Puzzles, code, 1);
            return OK(PieceRows(u));
        }
    }
}
