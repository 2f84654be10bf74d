/*
 * A note that sits in one of five stacked slots (IndexNum 0 to 4) in the left, center or right
 * lane, with the lane arrays in noteMgr.gameMgr recording which GameObject holds each slot. When
 * enabled, it tweens down to its slot's GameData.Note_PosY_n height. Each frame Update turns its
 * collider on only while it rests exactly at that height. The note manager asks the Sort_Ok
 * methods whether the slot below is empty and, if so, calls the matching Down method, which tweens
 * the note one slot lower and moves its entry in the lane array, taking two slots for a long note.
 */
using UnityEngine;

public class Note : MonoBehaviour
{
    public NoteManager noteMgr;

    public float speed =-0.5f;
    public string Type;
    public string PosName;
    public int TabCnt = 3;
    /// <summary>
    /// Slot index within the lane, with lower numbers below higher ones; it selects both the target
    /// height and the lane array element. It starts at -1, which matches no slot.
    /// </summary>
    public int IndexNum = -1;
    /// <summary>
    /// True only while the note rests exactly on its slot height; Update recomputes it every frame.
    /// </summary>
    public bool Downdone = false;
    /// <summary>
    /// Update resets this to -1 whenever the note is away from its slot.
    /// </summary>
    public int Group = -1;

    public string Type2 = "NoType2";
    Vector3 thisPos;

    // Use this for initialization
    void Start()
    {
        thisPos = this.transform.localPosition;
    }

    // Update is called once per frame
    public void Update()
    {
        // Exact float comparison: the collider is enabled only once the tween has placed the note
        // precisely at its slot height, so a note still moving has no active collider.
        if(IndexNum == 0)
        {
            if (this.transform.localPosition.y == GameData.Note_PosY_0)
            {
                this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                Downdone = true;
                return;
            }
        }
        else if(IndexNum == 1)
        {
            if (this.transform.localPosition.y == GameData.Note_PosY_1)
            {
                this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                Downdone = true;
                return;
            }
        }
        else if (IndexNum == 2)
        {
            if (this.transform.localPosition.y == GameData.Note_PosY_2)
            {
                this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                Downdone = true;
                return;
            }
        }
        else if (IndexNum == 3)
        {
            if (this.transform.localPosition.y == GameData.Note_PosY_3)
            {
                this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                Downdone = true;
                return;
            }
        }
        else if (IndexNum == 4)
        {
            if (this.transform.localPosition.y == GameData.Note_PosY_4)
            {
                this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                Downdone = true;
                return;
            }
        }

        // Reached while the note is off its slot height or IndexNum is outside 0 to 4.
        this.transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        Downdone = false;
        Group = -1;
    }

    /// <summary>
    /// true면 노트매니저에서 이동작업 실행
    /// </summary>
    /// <returns>true일경우 바로 밑 오브젝트 Location이 공백</returns>
    public bool Left_Sort_Ok()
    {
        // Index 0 or a negative index returns false, since there is no slot below to fall into.
        if (IndexNum > 0)
        {
            if (noteMgr.gameMgr.left_Note_location[IndexNum - 1] == null)
            {
                return true;
            }
        }

        return false;
    }

    public bool Center_Sort_Ok()
    {
        if (IndexNum > 0)
        {
            if (noteMgr.gameMgr.center_Note_location[IndexNum - 1] == null)
            {
                return true;
            }
        }

        return false;
    }

    public bool Right_Sort_Ok()
    {
        if (IndexNum > 0)
        {
            if (noteMgr.gameMgr.right_Note_location[IndexNum - 1] == null)
            {
                return true;
            }
        }
        return false;
    }

    void OnEnable()
    {
        // Tween duration shrinks with the slot: index 0 takes 1 second, 1 takes 0.8, down to 0.2
        // for index 4; any other index keeps 1 second and the previous target height.
        float myPos = 1f;

        if (IndexNum == 0)
        {
            thisPos.y = GameData.Note_PosY_0;
            myPos = 1f;
        }
        else if (IndexNum == 1)
        {
            thisPos.y = GameData.Note_PosY_1;
            myPos -= 0.2f;
        }
        else if (IndexNum == 2)
        {
            thisPos.y = GameData.Note_PosY_2;
            myPos -= 0.4f;
        }
        else if (IndexNum == 3)
        {
            thisPos.y = GameData.Note_PosY_3;
            myPos -= 0.6f;
        }
        else if (IndexNum == 4)
        {
            thisPos.y = GameData.Note_PosY_4;
            myPos -= 0.8f;
        }

        // NGUI tween moving localPosition to thisPos over myPos seconds.
        TweenPosition tw = TweenPosition.Begin(this.gameObject, myPos, thisPos);
        tw.eventReceiver = this.transform.gameObject; // 이벤트 전달 시킬 대상 오브젝트
        tw.callWhenFinished = "DownEnd"; // 경로 애니메이션이 끝나면 호줄 할 경로 함수

    }
    void DownEnd()
    {
    }

    void OnDisable()
    {
        // Puts the note back at (1, 1, 0), the point its next drop tween starts from.
        this.transform.localPosition = Vector2.one;
        Downdone = false;
    }

    //계산은 본 객체가 진행
    public void Left_Down()
    {
        // Every one-slot drop takes 0.25 seconds, whatever the slot.
        float myPos = 0.25f;

        if (IndexNum == 1)
        {
            thisPos.y = GameData.Note_PosY_0;
        }
        else if (IndexNum == 2)
        {
            thisPos.y = GameData.Note_PosY_1;
        }
        else if (IndexNum == 3)
        {
            thisPos.y = GameData.Note_PosY_2;
        }
        else if (IndexNum == 4)
        {
            thisPos.y = GameData.Note_PosY_3;
        }

        TweenPosition tw = TweenPosition.Begin(this.gameObject, myPos, thisPos);
        tw.callWhenFinished = "DownEnd"; // 경로 애니메이션이 끝나면 호줄 할 경로 함수
 
        //현재 자신이 차지하는 위치 null로 바꾸기 앞선 비교후 이동시키지만 값이 겹쳐서 들어갈 가능성이 있다.
        noteMgr.gameMgr.left_Note_location[IndexNum] = null;
        // Frees the old slot, then claims the one below; a true Left_Sort_Ok means IndexNum is at
        // least 1 and the slot below is empty.
        IndexNum--;
        noteMgr.gameMgr.left_Note_location[IndexNum] = this.gameObject;

         // Block Long Note   
        if (PosName == "Left" && Type2 == "Long")
        {
            // A long note fills its own slot and the one above. After the drop it frees the slot
            // two above and claims the one above, e.g. from index 3 it lands on 2, clears 4 and
            // holds 2 and 3.
            if (IndexNum < 3)
            {
                noteMgr.gameMgr.left_Note_location[IndexNum + 2] = null;
            }
            if (IndexNum < 4)
            {
                noteMgr.gameMgr.left_Note_location[IndexNum + 1] = this.gameObject;
            }
        }
    }
    /// <summary>
    /// Same steps as Left_Down, on center_Note_location.
    /// </summary>
    public void Center_Down()
    {
        float myPos = 0.25f;

        if (IndexNum == 1)
        {
            thisPos.y = GameData.Note_PosY_0;
        }
        else if (IndexNum == 2)
        {
            thisPos.y = GameData.Note_PosY_1;
        }
        else if (IndexNum == 3)
        {
            thisPos.y = GameData.Note_PosY_2;
        }
        else if (IndexNum == 4)
        {
            thisPos.y = GameData.Note_PosY_3;
        }

        TweenPosition tw = TweenPosition.Begin(this.gameObject, myPos, thisPos);
        tw.callWhenFinished = "DownEnd"; // 경로 애니메이션이 끝나면 호줄 할 경로 함수

        //현재 자신이 차지하는 위치 null로 바꾸기 앞선 비교후 이동시키지만 값이 겹쳐서 들어갈 가능성이 있다.
        noteMgr.gameMgr.center_Note_location[IndexNum] = null;
        IndexNum--;
        noteMgr.gameMgr.center_Note_location[IndexNum] = this.gameObject;
         // Block Long Note   
        if (PosName == "Center" && Type2 == "Long")
        {
            if (IndexNum < 3)
            {
                noteMgr.gameMgr.center_Note_location[IndexNum + 2] = null;
            }
            if (IndexNum < 4)
            {
                noteMgr.gameMgr.center_Note_location[IndexNum + 1] = this.gameObject;
            }
        }
    }
    /// <summary>
    /// Same steps as Left_Down, on right_Note_location.
    /// </summary>
    public void Right_Down()
    {
        float myPos = 0.25f;

        if (IndexNum == 1)
        {
            thisPos.y = GameData.Note_PosY_0;
        }
        else if (IndexNum == 2)
        {
            thisPos.y = GameData.Note_PosY_1;
        }
        else if (IndexNum == 3)
        {
            thisPos.y = GameData.Note_PosY_2;
        }
        else if (IndexNum == 4)
        {
            thisPos.y = GameData.Note_PosY_3;
        }

        TweenPosition tw = TweenPosition.Begin(this.gameObject, myPos, thisPos);
        tw.callWhenFinished = "DownEnd"; // 경로 애니메이션이 끝나면 호줄 할 경로 함수

        //현재 자신이 차지하는 위치 null로 바꾸기 앞선 비교후 이동시키지만 값이 겹쳐서 들어갈 가능성이 있다.
        noteMgr.gameMgr.right_Note_location[IndexNum] = null;
        IndexNum--;
        noteMgr.gameMgr.right_Note_location[IndexNum] = this.gameObject;
         // Block Long Note   
        if (PosName == "Right" && Type2 == "Long")
        {
            if (IndexNum < 3)
            {
                noteMgr.gameMgr.right_Note_location[IndexNum + 2] = null;
            }
            if (IndexNum < 4)
            {
                noteMgr.gameMgr.right_Note_location[IndexNum + 1] = this.gameObject;
            }
        }
    }
}
