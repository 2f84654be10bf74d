// Game server stand-in: the post box (protocol.md §2.8). Mail comes from the market and, once, from welcome_mail.tsv.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public partial class UserState
    {
        public List<Mail> Mails = new List<Mail>();
        public bool WelcomeMailSent;
    }

    /// <summary>
    /// One mail: an item (item_code weapon_/armor_/item_), or currency (item_m_01 gold, item_m_02 dia, item_m_03 summon
    /// stones, carried in Gold/Dia/Summoner).
    /// </summary>
    public class Mail
    {
        public int Id, ItemType1, Count, Gold, Dia, Summoner;
        public string ItemCode, ItemName = "", ItemGrade = "0", PostUserName = "";
        public float MinAttack, MaxAttack, Defense;
        public DateTime SentAt;
    }

    public partial class GameServer
    {
        public void SendMail(UserState to, Mail mail)
        {
            mail.Id = NextId();
            mail.SentAt = Now;
            MailsOf(to).Add(mail);
        }

        /// <summary>The user's mail still within mail_days; the welcome mail arrives the first time.</summary>
        public List<Mail> MailsOf(UserState u)
        {
            if (!u.WelcomeMailSent)
            {
                u.WelcomeMailSent = true;
                foreach (Row r in Tables["welcome_mail"].Rows)
                {
                    Mail m = ItemMail(r.Str("item_code"));
                    m.Count = r.Int("item_count");
                    m.Gold = r.Int("gold");
                    m.Dia = r.Int("dia");
                    m.Summoner = r.Int("summoner");
                    m.PostUserName = r.Str("post_user_name");
                    SendMail(u, m);
                }
            }
            u.Mails.RemoveAll(m => m.SentAt.AddDays(Rule("mail_days")) <= Now);
            return u.Mails;
        }

        /// <summary>A mail carrying one item of the weapon, armor or material table, with the table's name, grade and stats.</summary>
        Mail ItemMail(string code)
        {
            var m = new Mail { ItemCode = code, Count = 1 };
            Row w = Tables["weapons"].Find("code", code), a = Tables["armors"].Find("code", code), t = Tables["materials"].Find("code", code);
            if (w != null) { m.ItemName = w.Str("name"); m.ItemGrade = w.Str("Grade"); m.ItemType1 = w.Int("type1"); m.MinAttack = w.Float("MinAtk"); m.MaxAttack = w.Float("MaxAtk"); }
            if (a != null) { m.ItemName = a.Str("name"); m.ItemGrade = a.Str("rating"); m.Defense = a.Float("armor"); }
            if (t != null) { m.ItemName = t.Str("name"); m.ItemGrade = t.Str("rating"); }
            return m;
        }

        [Route("/Mail/getMyPost")]
        Reply GetMyPost(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return OK(MailsOf(u).Select(m => new JObj
            {
                { "id", m.Id }, { "user_id", u.Id.ToString() }, { "item_code", m.ItemCode }, { "item_name", m.ItemName }, { "item_grade", m.ItemGrade },
                { "item_type1", m.ItemType1 }, { "item_min_attack", m.MinAttack }, { "item_max_attack", m.MaxAttack }, { "item_defense", m.Defense },
                { "item_count", m.Count }, { "gold", m.Gold }, { "dia", m.Dia }, { "summoner", m.Summoner }, { "post_user_name", m.PostUserName },
                { "hour", Math.Max(0, (int)(m.SentAt.AddDays(Rule("mail_days")) - Now).TotalHours) },
            }).ToList());
        }

        /// <summary>Claims a mail: what the stored mail carries goes to the user (the sent item fields are not trusted).</summary>
        [Route("/Mail/setMyPost")]
        Reply SetMyPost(Req req)
        {
            UserState u = UserOf(req);
            Mail m = u == null ? null : MailsOf(u).FirstOrDefault(x => x.Id.ToString() == req["id"]);
            if (m == null) return Fail();
            u.Mails.Remove(m);
            string kind = m.ItemCode.Split('_')[0];
            if (kind == "weapon") AddWeapon(u, m.ItemCode, m.MinAttack, m.MaxAttack);
            else if (kind == "armor") AddArmor(u, m.ItemCode, m.Defense);
            else if (m.ItemCode != "item_m_01" && m.ItemCode != "item_m_02" && m.ItemCode != "item_m_03") u.AddCount(u.Materials, m.ItemCode, m.Count);
            u.Gold += m.Gold;
            u.Dia += m.Dia;
            u.Summoner += m.Summoner;
            return OK(m.Id);
        }

        [Route("/Mail/getPostCount")]
        Reply GetPostCount(Req req)
        {
            UserState u = UserOf(req);
            if (u == null) return Fail();
            return OK(MailsOf(u).Count);
        }
    }
}
