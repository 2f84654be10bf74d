using UnityEngine;

/// <summary>
/// Party page of the stage window (on the "MapControl" object, tagged MapManager). The page holds
/// six battle positions (BatchSlot) and the list of owned characters (CharGrid); both are charBatch
/// cells whose taps arrive at SaveSprite with the cell's main sprite and choice marker. A character
/// picked from the list, or from a position, is placed on the next position tapped; the arrangement
/// is sent to the server by BtnBatchSave, and until then MapControl knows it is unsaved.
/// </summary>
public class CharStageinfoMgr : MonoBehaviour
{
    public GameObject[] BatchSlot;      //진영 6칸 (spMainChar, choice)
    public UIGrid CharGrid;             //보유 캐릭터 목록
    public GameObject CharPrefab;       //목록 칸 (charBatch, spMainChar, choice)

    const int MAX_PARTY = 3;

    string[] batchCode = new string[6]; //칸별 캐릭터 코드 (빈칸 null)
    string selectCode;                  //고른 캐릭터
    int selectSlot = -1;                //고른 칸 (목록에서 골랐으면 -1)
    GameObject selectChoice;

    /// <summary>
    /// Puts the saved party (ServerData) back on the positions and drops any choice.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < batchCode.Length; i++)
        {
            batchCode[i] = null;
        }
        SetBatch(ServerData.party1, ServerData.party1_pos);
        SetBatch(ServerData.party2, ServerData.party2_pos);
        SetBatch(ServerData.party3, ServerData.party3_pos);

        ClearChoice();
        BatchRefresh();
        GetComponent<MapControl>().SetBatchSave(false);
    }

    /// <summary>
    /// Rebuilds the owned character list from the inventory, then resets the positions.
    /// </summary>
    public void UserCharacterRefresh()
    {
        for (int i = CharGrid.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = CharGrid.transform.GetChild(i);
            child.parent = null;
            Destroy(child.gameObject);
        }

        for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
        {
            string code = BeginsData.Instance._inventorData._character[i].code;
            GameObject g = NGUITools.AddChild(CharGrid.gameObject, CharPrefab);
            g.name = code;
            g.SetActive(true);
            g.transform.Find("spMainChar").GetComponent<UISprite>().spriteName = code;
            g.transform.Find("choice").gameObject.SetActive(false);
        }
        CharGrid.Reposition();

        Init();
    }

    /// <summary>
    /// A tap on a list cell picks its character. A tap on a position places the picked character
    /// there (a character already placed moves, two placed characters swap), picks the one standing
    /// there when nothing is picked, and takes it out of the party when it is tapped again. The two
    /// positions of a column (k and k+3) hold one hero, as the battle's lanes do: a tap on the empty
    /// one swaps with or replaces the hero on the other.
    /// </summary>
    void SaveSprite(GameObject spMainChar, GameObject choice)
    {
        int slot = GetSlotIndex(spMainChar);
        string code = spMainChar.GetComponent<UISprite>().spriteName;

        if (slot < 0)
        {
            bool isSame = (selectChoice == choice);
            ClearChoice();
            if (!isSame)
            {
                Choice(code, -1, choice);
            }
            return;
        }

        if (selectCode == null)
        {
            if (batchCode[slot] != null)
            {
                Choice(batchCode[slot], slot, choice);
            }
            return;
        }

        int twin = (slot + 3) % 6;
        if (batchCode[slot] == null && batchCode[twin] != null && twin != selectSlot)
        {
            batchCode[slot] = batchCode[twin];
            batchCode[twin] = null;
        }

        if (selectSlot == slot)
        {
            batchCode[slot] = null;
        }
        else if (selectSlot >= 0)
        {
            batchCode[selectSlot] = batchCode[slot];
            batchCode[slot] = selectCode;
        }
        else
        {
            int oldSlot = System.Array.IndexOf(batchCode, selectCode);
            if (oldSlot < 0 && batchCode[slot] == null && GetPartyCount() >= MAX_PARTY)
            {
                ClearChoice();
                PopUpManager.Instance.ShowPopup(PopUp_Type.OK, null, "캐릭터는 최대 " + MAX_PARTY + "명까지 배치할 수 있습니다.");
                return;
            }
            if (oldSlot >= 0)
            {
                batchCode[oldSlot] = null;
            }
            batchCode[slot] = selectCode;
        }

        ClearChoice();
        BatchRefresh();
        GetComponent<MapControl>().SetBatchSave(true);
    }

    /// <summary>
    /// Saves the positions as the party by column, as the battle reads it: party k is the hero at
    /// position k, else at k+3 (an empty code for an empty column).
    /// </summary>
    public void BtnBatchSave()
    {
        if (GetPartyCount() == 0)
        {
            PopUpManager.Instance.ShowPopup(PopUp_Type.OK, null, "캐릭터를 배치해주세요.");
            return;
        }

        string[] party = { string.Empty, string.Empty, string.Empty };
        int[] partyPos = { 0, 0, 0 };
        for (int i = 0; i < MAX_PARTY; i++)
        {
            partyPos[i] = (batchCode[i] != null) ? i : i + 3;
            party[i] = batchCode[partyPos[i]] ?? string.Empty;
        }

        GameManager.Instance.bdFramework.user.Set_Party(party[0], party[1], party[2], partyPos[0], partyPos[1], partyPos[2], null);
        GetComponent<MapControl>().SetBatchSave(false);
        PopUpManager.Instance.ShowPopup(PopUp_Type.OK, null, "진영배치가 저장되었습니다.");
    }

    void SetBatch(string code, int pos)
    {
        if (!string.IsNullOrEmpty(code) && pos >= 0 && pos < batchCode.Length)
        {
            batchCode[pos] = code;
        }
    }

    void BatchRefresh()
    {
        for (int i = 0; i < BatchSlot.Length; i++)
        {
            UISprite sprite = BatchSlot[i].transform.Find("spMainChar").GetComponent<UISprite>();
            sprite.spriteName = batchCode[i];
            sprite.gameObject.SetActive(batchCode[i] != null);
        }
    }

    int GetSlotIndex(GameObject spMainChar)
    {
        for (int i = 0; i < BatchSlot.Length; i++)
        {
            if (spMainChar.transform.parent.gameObject == BatchSlot[i])
            {
                return i;
            }
        }
        return -1;
    }

    int GetPartyCount()
    {
        int count = 0;
        for (int i = 0; i < batchCode.Length; i++)
        {
            if (batchCode[i] != null)
            {
                count++;
            }
        }
        return count;
    }

    void Choice(string code, int slot, GameObject choice)
    {
        selectCode = code;
        selectSlot = slot;
        selectChoice = choice;
        selectChoice.SetActive(true);
    }

    void ClearChoice()
    {
        if (selectChoice != null)
        {
            selectChoice.SetActive(false);
        }
        selectCode = null;
        selectSlot = -1;
        selectChoice = null;
    }
}
