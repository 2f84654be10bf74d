/*
 * Checks a nickname typed into the input box and offers to save it. Start passes this manager to
 * user.Get_Nick_List, and l_nick holds the names treated as taken. NicknameCheck reads the input
 * and loads a word-filter text resource into lists grouped by word length. It then rejects names
 * that are too short, contain a filtered word or use disallowed characters, and shows a popup for
 * a duplicate, too long or accepted name. NickNameSave stores the last checked text locally and
 * sends it through user.Nick.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class NickNameManager : SceneClass {

    UIInput uiinput;
    string Nick_text;

    public GameObject InputBox;
    /// <summary>
    /// filter_N holds filter words of exactly N characters; empty lines and words longer than 8 are
    /// not kept.
    /// </summary>
    List<string> filter_1 = new List<string>();
    List<string> filter_2 = new List<string>();
    List<string> filter_3 = new List<string>();
    List<string> filter_4 = new List<string>();
    List<string> filter_5 = new List<string>();
    List<string> filter_6 = new List<string>();
    List<string> filter_7 = new List<string>();
    List<string> filter_8 = new List<string>();
    /// <summary>
    /// An exact, case-sensitive match here is reported as a duplicate.
    /// </summary>
    public List<string> l_nick = new List<string>();
    
    public static NickNameManager Instance;

    private void Awake()
    {
        base.Awake();
        Instance = this;
    }

    void Start ()
    {
        user.Get_Nick_List(this);
    }
    /// <summary>
    /// Reads the current input and fills the filter buckets from the text resource, one word per
    /// line, grouped by line length.
    /// </summary>
    void GetMessage()
    {
        uiinput = InputBox.GetComponent<UIInput>();

        Nick_text = uiinput.value;

        TextAsset txtLoad3 = Resources.Load("SP_doc_insult-filter") as TextAsset;
        StringReader reader = new StringReader(txtLoad3.text);

        string A;
        while ((A = reader.ReadLine()) != null)
        {
            if (A.Length == 1)
            {
                filter_1.Add(A);
            }
            else if (A.Length == 2)
            {
                filter_2.Add(A);
            }
            else if (A.Length == 3)
            {
                filter_3.Add(A);
            }
            else if (A.Length == 4)
            {
                filter_4.Add(A);
            }
            else if (A.Length == 5)
            {
                filter_5.Add(A);
            }
            else if (A.Length == 6)
            {
                filter_6.Add(A);
            }
            else if (A.Length == 7)
            {
                filter_7.Add(A);
            }
            else if (A.Length == 8)
            {
                filter_8.Add(A);
            }
        }
    }

    public void NicknameCheck()
    {
        GetMessage();

        // Stays true until any check fails.
        bool Regex = true;

        if (Nick_text.Length < 2)
        {
            Regex = false;
        }
        else {
            // A bucket of length n is searched only when the name has at least n characters, since
            // a shorter name cannot contain such a word. Matching is by substring, so a 3-letter
            // filter word anywhere inside a 6-letter name rejects it. Setting j to Count ends the
            // loop on the first hit.
            if (Nick_text.Length > 7)
            {
                for (int j = 0; j < filter_8.Count; j++)
                {
                    if (Nick_text.Contains(filter_8[j]))
                    {
                        j = filter_8.Count;
                        Regex = false;
                    }
                }
            }
            if (Nick_text.Length > 6)
            {
                for (int j = 0; j < filter_7.Count; j++)
                {
                    if (Nick_text.Contains(filter_7[j]))
                    {
                        j = filter_7.Count;
                        Regex = false;
                    }
                }
            }
            if (Nick_text.Length > 5)
            {
                for (int j = 0; j < filter_6.Count; j++)
                {
                    if (Nick_text.Contains(filter_6[j]))
                    {
                        j = filter_6.Count;
                        Regex = false;
                    }
                }
            }
            if (Nick_text.Length > 4)
            {
                for (int j = 0; j < filter_5.Count; j++)
                {
                    if (Nick_text.Contains(filter_5[j]))
                    {
                        j = filter_5.Count;
                        Regex = false;
                    }
                }
            }
            if (Nick_text.Length > 3)
            {
                for (int j = 0; j < filter_4.Count; j++)
                {
                    if (Nick_text.Contains(filter_4[j]))
                    {
                        j = filter_4.Count;
                        Regex = false;
                    }
                }
            }
            if (Nick_text.Length > 2)
            {
                for (int j = 0; j < filter_3.Count; j++)
                {
                    if (Nick_text.Contains(filter_3[j]))
                    {
                        j = filter_3.Count;
                        Regex = false;
                    }
                }
            }
            if (Nick_text.Length > 1)
            {
                for (int j = 0; j < filter_2.Count; j++)
                {
                    if (Nick_text.Contains(filter_2[j]))
                    {
                        j = filter_2.Count;
                        Regex = false;
                    }
                }
            }
            for (int j = 0; j < filter_1.Count; j++)
            {
                if (Nick_text.Contains(filter_1[j]))
                {
                    j = filter_1.Count;
                    Regex = false;
                }
            }

            string validstr = string.Empty;

            // Each character must be an ASCII letter, an ASCII digit or in one of three fixed
            // code-point ranges; anything else, spaces and symbols included, fails the check.
            foreach (char valid in Nick_text)
            {
                if ('a' <= valid && valid <= 'z')
                {
                    validstr += valid;
                }

                else if ('A' <= valid && valid <= 'Z')
                {
                    validstr += valid;
                }

                else if (0xAC00 <= valid && valid <= 0xD7AF)
                {
                    validstr += valid;
                }

                else if (0x1100 <= valid && valid <= 0x11FF)
                {
                    validstr += valid;
                }

                else if (0x3131 <= valid && valid <= 0x318E)
                {
                    validstr += valid;
                }

                else if ('0' <= valid && valid <= '9')
                {
                    validstr += valid;
                }
                else
                {
                    Regex = false;
                }
            }
        }

        // Duplicates are tested before length, so a taken 9-character name gets the duplicate
        // message. Names of up to 8 characters pass, and 9 or more are too long.
        if (Regex)
        {
            if (l_nick.Contains(Nick_text))
            {
                PopUpManager.Instance.ShowPopup(1, null, Nick_text + "이미 등록된 닉네임입니다.");
            }
            else if (Nick_text.Length > 8)
            {
                PopUpManager.Instance.ShowPopup(2, null, "닉네임이 너무 깁니다.");
            }
            else
            {
                PopUpManager.Instance.ShowPopup(0,"NICKNAME","사용가능한 닉네임입니다.\n"+Nick_text+"을(를)\n사용하시겠습니까?");
            }
        }
        else if(Nick_text.Length < 2 && Nick_text != string.Empty)
        {
            PopUpManager.Instance.ShowPopup(2, null, "닉네임이 너무 짧습니다.");
        }
        else
        {
            PopUpManager.Instance.ShowPopup(2, null, "사용 할 수 없는 닉네임 입니다.");
        }
    }

    /// <summary>
    /// Uses the text from the last NicknameCheck, so a check must run first; the name is saved in
    /// PlayerPrefs under NickName and sent through user.Nick.
    /// </summary>
    public void NickNameSave()
    {
        PlayerPrefs.SetString("NickName", Nick_text);
        user.Nick(Nick_text);
    }

	// Update is called once per frame
	void Update () {
 
	}
}
