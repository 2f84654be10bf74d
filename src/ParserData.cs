/*
 * Loads five JSON tables from Resources/table, parses each with LitJson and appends one object per
 * entry of its Data array to lists in GameData. Four tables become note rows with index, type and
 * length. note_fiver_default becomes note_fiver rows with three type/length pairs. Init must be
 * called by other code, and a second call appends duplicates because the lists are never cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

public class ParserData : MonoBehaviour
{
    public static ParserData Instance;
    string temp;

    private void Awake()
    {
    }

    public void Init()
    {
        // Order matters, because Init picks tables by position: index 3 is the fiver table and
        // index 4 is note_name0_3. Each must load as a TextAsset, since .text is read without a
        // check.
        TextAsset[] note_name0_0 = { Resources.Load("table/note_name0_0") as TextAsset, Resources.Load("table/note_name0_1") as TextAsset, Resources.Load("table/note_name0_2") as TextAsset, Resources.Load("table/note_fiver_default") as TextAsset, Resources.Load("table/note_name0_3") as TextAsset };
        JsonData[] json_note_name0_0 = new JsonData[5];
        for (int i = 0; i < json_note_name0_0.Length; i++)
        {
            json_note_name0_0[i] = JsonMapper.ToObject(note_name0_0[i].text);
        }

        ListAdd_note(json_note_name0_0[0], GameData._note_name0_0);
        ListAdd_note(json_note_name0_0[1], GameData._note_name0_1);
        ListAdd_note(json_note_name0_0[2], GameData._note_name0_2);
        ListAdd_note_fiver(json_note_name0_0[3], GameData._note_fiver);
        ListAdd_note(json_note_name0_0[4], GameData._note_name0_3);
    }

    /// <summary>
    /// Each entry needs index, type and length keys, read through ToString, so numbers and numeric
    /// strings both parse. An empty type becomes -1 and an empty length becomes 1. Example:
    /// {"index":"3","type":"","length":"2"} gives index 3, type -1, length 2.
    /// </summary>
    void ListAdd_note(JsonData json, List<note> note)
    {
        for (int i = 0; i < json["Data"].Count; i++)
        {
            note temp = new note();

            temp.index = int.Parse(json["Data"][i]["index"].ToString());

            if (json["Data"][i]["type"].ToString().Length == 0)
            {
                temp.type = -1;
            }
            else
            {
                temp.type = int.Parse(json["Data"][i]["type"].ToString());
            }

            if (json["Data"][i]["length"].ToString().Length == 0)
            {
                temp.length = 1;
            }
            else
            {
                temp.length = int.Parse(json["Data"][i]["length"].ToString());
            }
            note.Add(temp);
        }
    }

    /// <summary>
    /// Applies the same rules to each of the three pairs: an empty typeN becomes -1 and an empty
    /// lengthN becomes 1, while index must parse as an int.
    /// </summary>
    void ListAdd_note_fiver(JsonData json, List<note_fiver> note)
    {
        for (int i = 0; i < json["Data"].Count; i++)
        {
            note_fiver temp = new note_fiver();

            temp.index = int.Parse(json["Data"][i]["index"].ToString());

            if (json["Data"][i]["type0"].ToString().Length == 0)
            {
                temp.type0 = -1;
            }
            else
            {
                temp.type0 = int.Parse(json["Data"][i]["type0"].ToString());
            }

            if (json["Data"][i]["length0"].ToString().Length == 0)
            {
                temp.length0 = 1;
            }
            else
            {
                temp.length0 = int.Parse(json["Data"][i]["length0"].ToString());
            }

            if (json["Data"][i]["type1"].ToString().Length == 0)
            {
                temp.type1 = -1;
            }
            else
            {
                temp.type1 = int.Parse(json["Data"][i]["type1"].ToString());
            }

            if (json["Data"][i]["length1"].ToString().Length == 0)
            {
                temp.length1 = 1;
            }
            else
            {
                temp.length1 = int.Parse(json["Data"][i]["length1"].ToString());
            }

            if (json["Data"][i]["type2"].ToString().Length == 0)
            {
                temp.type2 = -1;
            }
            else
            {
                temp.type2 = int.Parse(json["Data"][i]["type2"].ToString());
            }

            if (json["Data"][i]["length2"].ToString().Length == 0)
            {
                temp.length2 = 1;
            }
            else
            {
                temp.length2 = int.Parse(json["Data"][i]["length2"].ToString());
            }

            note.Add(temp);
        }
    }

    /// <summary>
    /// Serializable lets Unity serialize fields of this type; note_fiver has no such attribute.
    /// </summary>
    [Serializable]
    public class note
    {
        public int index;
        public int type;
        public int length;
    }

    public class note_fiver
    {
        public int index;
        public int type0;
        public int length0;
        public int type1;
        public int length1;
        public int type2;
        public int length2;
    }
}
