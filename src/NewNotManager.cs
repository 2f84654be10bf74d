/*
 * Drives three lanes of tappable notes that fire character attacks and skills. Note_Down claims a
 * pooled note and queues it on its lane, with one index entry and one insert token. Update turns
 * each token into a delayed Insert*Block call, which moves the head of the queue into the live
 * list while the lane holds fewer than five size units. Each frame Update also refreshes each live
 * note's position, predecessor link and index, and calls GroupSetting to merge neighbouring normal
 * notes into pairs and triples. NoteClick, NoteOnRelease and RemoveList remove cleared notes from
 * the live and index lists at matching positions, park them for reuse and add one token per freed
 * unit.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 새로운 노트 매니저.
/// </summary>
public class NewNotManager : MonoBehaviour
{
    /// <summary>
    /// Scene manager passed to Init. NoteClick and NoteOnRelease reach battleMgr and the per-lane
    /// skill setters through it.
    /// </summary>
    NewGameSceneMgr gameMgr;

    /// <summary>
    /// Atlases for NORMAL notes. Note_Down picks element 0 or 1 from substrings of the image code,
    /// so the array needs at least two entries once such codes occur.
    /// </summary>
    public UIAtlas[] NomalSkill_icon;
    /// <summary>
    /// Atlases for SKILL and CASTING notes, picked by the same substring rule as NomalSkill_icon.
    /// </summary>
    public UIAtlas[] Skill_icon;
    /// <summary>
    /// Cached transform of this object, set in Init. Each new pooled note is parented to it first
    /// and is then handed to NoteDummy.
    /// </summary>
    Transform T;
    /// <summary>
    /// Parent transforms for the three lanes: this field and the two below. Note_Down passes the
    /// lane's transform to DefineClass.ParentChildObj after calling the note's Init.
    /// </summary>
    [SerializeField]
    public Transform Start_Pos_Left;
    [SerializeField]
    public Transform Start_Pos_Center;
    [SerializeField]
    public Transform Start_Pos_Right;
    /// <summary>
    /// Per-lane slot total, this field and the two below. It is raised by 1 for a normal, skill or
    /// tap note and by 2 for a casting note, and lowered by the same amounts when notes clear.
    /// Note_Down stores the value before the increase as the note's entry in the lane index list.
    /// </summary>
    [SerializeField]
    int Left_Size = 0;
    [SerializeField]
    int Center_Size = 0;
    [SerializeField]
    int Right_Size = 0;
    /// <summary>
    /// Holding parent for idle pooled notes. Every note keeps it as ParentTrans, so each clear path
    /// can send the note back here.
    /// </summary>
    [SerializeField]
    Transform NoteDummy;

    /// <summary>
    /// Lane selector used only by GroupSetting. Notes carry NewNote.POSITION, which is a separate
    /// type.
    /// </summary>
    public enum POSITION
    {
        CENTER,
        LEFT,
        RIGHT
    }

    /// <summary>
    /// Live notes on each lane, in the order they entered. A note's RealIndex is its position here;
    /// Update rewrites it every frame, and every clear removes at that position.
    /// </summary>
    [SerializeField]
    public List<NewNote> Left_Note = new List<NewNote>();
    [SerializeField]
    public List<NewNote> Right_Note = new List<NewNote>();
    [SerializeField]
    public List<NewNote> Center_Note = new List<NewNote>();

    /// <summary>
    /// Per-lane target index values, one for each note Note_Down queued that has not yet cleared.
    /// The first entries belong to the live notes in order and the rest to the queued notes,
    /// because insertion keeps queue order and removals delete from both lists at the same
    /// position.
    /// </summary>
    [SerializeField]
    List<int> Center_Index = new List<int>();
    [SerializeField]
    List<int> Left_Index = new List<int>();
    [SerializeField]
    List<int> Right_Index = new List<int>();

    /// <summary>
    /// Note pools. Normal objects serve NORMAL, SKILL_0, SKILL_1 and TAP; long objects serve
    /// CASTING_0 and CASTING_1. A pooled note is free while its isMake is false. The pools only
    /// ever grow.
    /// </summary>
    List<NewNote> AllNote_Normal = new List<NewNote>();
    List<NewNote> AllNote_Long = new List<NewNote>();

    /// <summary>
    /// Queues of notes claimed by Note_Down that are not yet live. The Insert*Block methods move
    /// the head of the queue into the lane list one note per call.
    /// </summary>
    [SerializeField]
    public List<NewNote> Reservation_Left_Note = new List<NewNote>();
    [SerializeField]
    public List<NewNote> Reservation_Center_Note = new List<NewNote>();
    [SerializeField]
    public List<NewNote> Reservation_Right_Note = new List<NewNote>();

    /// <summary>
    /// Next group id for each lane. GroupSetting stamps the id on every note it merges and then
    /// increments it, so each merge gets a fresh id that RemoveList can search for.
    /// </summary>
    int StateGroupIndex_Center = 0;
    int StateGroupIndex_Left = 0;
    int StateGroupIndex_Right = 0;

    /// <summary>
    /// True while an Insert*Block call is scheduled for the lane. While it is true, Update does not
    /// schedule another call.
    /// </summary>
    bool IsInvoke_Left = false;
    bool IsInvoke_Center = false;
    bool IsInvoke_Right = false;

    /// <summary>
    /// Pending insert tokens for each lane. Only the count matters; the stored 0 is never read.
    /// Note_Down adds one per queued note and the clear paths add one per freed unit. Each
    /// Insert*Block run consumes exactly one token, whether or not it inserted a note.
    /// </summary>
    [SerializeField]
    List<int> InvokeReservation_Left = new List<int>();
    [SerializeField]
    List<int> InvokeReservation_Center = new List<int>();
    [SerializeField]
    List<int> InvokeReservation_Right = new List<int>();

    /// <summary>
    /// Delay before each insert, per lane. The values are copied from the GameData cool times when
    /// the component is created, and Update adds delay_time, which stays 0.0 in this class.
    /// </summary>
    float L_TimeLate = GameData.L_CoolTime;
    float C_TimeLate = GameData.C_CoolTime;
    float R_TimeLate = GameData.R_CoolTime;
    float delay_time = 0.0f;

    /// <summary>
    /// Stores the scene manager used by the click and release handlers, caches this object's
    /// transform and builds the note pools. Call it before Note_Down so that notes come from the
    /// prebuilt pools.
    /// </summary>
    public void Init(NewGameSceneMgr mgr)
    {
        gameMgr = mgr;
        T = gameObject.transform;
        NoteInit();
    }

    /// <summary>
    /// Adds one normal note to the pool when GetIndex finds every normal note claimed, with the
    /// same wiring as NoteInit. The press handler is bound by method name, so renaming NoteClick
    /// breaks the hookup without any compile error. GetIndex takes the new last index directly
    /// instead of scanning again.
    /// </summary>
    void CreateNormalNote()
    {
        GameObject NoteCreate = (GameObject)Instantiate(Resources.Load("Prefabs/NewNote/Note_Normal"));

        AllNote_Normal.Add(NoteCreate.GetComponent<NewNote>());
        AllNote_Normal[AllNote_Normal.Count - 1].eType = NewNote.NOTETYPE.NORMAL;
        AllNote_Normal[AllNote_Normal.Count - 1].transform.parent = T;
        AllNote_Normal[AllNote_Normal.Count - 1].GroupImg.spriteName = string.Empty;
        EventDelegate OnPress = new EventDelegate(this, "NoteClick");
        EventDelegate.Parameter CurParam = new EventDelegate.Parameter();
        CurParam.obj = AllNote_Normal[AllNote_Normal.Count - 1];
        // Slot 0 exists because NoteClick takes a single NewNote argument. Filling it with this
        // note means the shared handler receives the note that was pressed.
        OnPress.parameters[0] = CurParam;
        EventDelegate.Add(AllNote_Normal[AllNote_Normal.Count - 1].GetComponent<UIEventTrigger>().onPress, OnPress);
        AllNote_Normal[AllNote_Normal.Count - 1].ParentTrans = NoteDummy;
        // Parked under NoteDummy. The ParentTrans set just above is what NoteClick, NoteOnRelease
        // and RemoveList use to bring the note back here.
        DefineClass.ParentChildObj(NoteDummy.gameObject, AllNote_Normal[AllNote_Normal.Count - 1].gameObject);
        // Stays inactive until Note_Down claims it and an insert or Update switches it on.
        AllNote_Normal[AllNote_Normal.Count - 1].gameObject.SetActive(false);
    }

    /// <summary>
    /// Long-note version of CreateNormalNote for the CASTING types. It binds both press and
    /// release. Press only sets isTouch, while the skill fires on release once the cast has ended
    /// (see NoteOnRelease).
    /// </summary>
    void CreateLongNote()
    {
        GameObject NoteCreate = (GameObject)Instantiate(Resources.Load("Prefabs/NewNote/Note_Long"));

        AllNote_Long.Add(NoteCreate.GetComponent<NewNote>());
        AllNote_Long[AllNote_Long.Count - 1].eType = NewNote.NOTETYPE.CASTING_0;
        AllNote_Long[AllNote_Long.Count - 1].transform.parent = T;
        EventDelegate OnPress = new EventDelegate(this, "NoteOnPress");
        EventDelegate.Parameter CurParam = new EventDelegate.Parameter();
        CurParam.obj = AllNote_Long[AllNote_Long.Count - 1];
        OnPress.parameters[0] = CurParam;
        EventDelegate.Add(AllNote_Long[AllNote_Long.Count - 1].GetComponent<UIEventTrigger>().onPress, OnPress);

        EventDelegate OnRelease = new EventDelegate(this, "NoteOnRelease");
        EventDelegate.Parameter CurParam2 = new EventDelegate.Parameter();
        CurParam2.obj = AllNote_Long[AllNote_Long.Count - 1];
        OnRelease.parameters[0] = CurParam2;
        EventDelegate.Add(AllNote_Long[AllNote_Long.Count - 1].GetComponent<UIEventTrigger>().onRelease, OnRelease);
        AllNote_Long[AllNote_Long.Count - 1].ParentTrans = NoteDummy;
        DefineClass.ParentChildObj(NoteDummy.gameObject, AllNote_Long[AllNote_Long.Count - 1].gameObject);
        AllNote_Long[AllNote_Long.Count - 1].gameObject.SetActive(false);
    }

    /// <summary>
    /// Prebuilds 100 normal and 20 long notes with the same wiring as the Create methods. Each new
    /// note is addressed as [i], which is the note just added only while the pools start empty, so
    /// this belongs to a single Init call.
    /// </summary>
    void NoteInit()
    {
        for (int i = 0; i < 100; i++)
        {
            GameObject NoteCreate = (GameObject)Instantiate(Resources.Load("Prefabs/NewNote/Note_Normal"));

            AllNote_Normal.Add(NoteCreate.GetComponent<NewNote>());
            AllNote_Normal[i].eType = NewNote.NOTETYPE.NORMAL;
            AllNote_Normal[i].transform.parent = T;
            AllNote_Normal[i].GroupImg.spriteName = string.Empty;
            EventDelegate OnPress = new EventDelegate(this, "NoteClick");
            EventDelegate.Parameter CurParam = new EventDelegate.Parameter();
            CurParam.obj = AllNote_Normal[i];
            OnPress.parameters[0] = CurParam;
            EventDelegate.Add(AllNote_Normal[i].GetComponent<UIEventTrigger>().onPress, OnPress);
            AllNote_Normal[i].ParentTrans = NoteDummy;
            DefineClass.ParentChildObj(NoteDummy.gameObject, AllNote_Normal[i].gameObject);
            AllNote_Normal[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 20; i++)
        {
            GameObject NoteCreate = (GameObject)Instantiate(Resources.Load("Prefabs/NewNote/Note_Long"));

            AllNote_Long.Add(NoteCreate.GetComponent<NewNote>());
            AllNote_Long[i].eType = NewNote.NOTETYPE.CASTING_0;
            AllNote_Long[i].transform.parent = T;
            EventDelegate OnPress = new EventDelegate(this, "NoteOnPress");
            EventDelegate.Parameter CurParam = new EventDelegate.Parameter();
            CurParam.obj = AllNote_Long[i];
            OnPress.parameters[0] = CurParam;
            EventDelegate.Add(AllNote_Long[i].GetComponent<UIEventTrigger>().onPress, OnPress);

            EventDelegate OnRelease = new EventDelegate(this, "NoteOnRelease");
            EventDelegate.Parameter CurParam2 = new EventDelegate.Parameter();
            CurParam2.obj = AllNote_Long[i];
            OnRelease.parameters[0] = CurParam2;
            EventDelegate.Add(AllNote_Long[i].GetComponent<UIEventTrigger>().onRelease, OnRelease);
            AllNote_Long[i].ParentTrans = NoteDummy;
            DefineClass.ParentChildObj(NoteDummy.gameObject, AllNote_Long[i].gameObject);
            AllNote_Long[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs each frame for each lane. It refreshes every live note's RealIndex and PreNote, applies
    /// index changes from the lane index list, runs pending grouping, and then schedules the next
    /// delayed insert while tokens remain. The three lane blocks differ only in the lists they
    /// touch, so a change to one needs the same change in the other two.
    /// </summary>
    void Update()
    {
        // Running sum of NoteSize from the first live note down to the current one. Example: sizes
        // 1, 2, 1, 2 give sums 1, 3, 4, 6, so the fourth note takes its new IndexNum but is not
        // reactivated, because 6 is over 5.
        int Total_Note_Size = 0;

        #region 센터
        for (int i = 0; i < Center_Note.Count; i++)
        {
            // RealIndex has to equal the list position, because the clear paths call
            // RemoveAt(note.RealIndex) on both the live list and the index list.
            Center_Note[i].RealIndex = i;

            // NoteSize is 1 for normal, skill and tap notes and 2 for casting notes, as set in
            // Note_Down.
            Total_Note_Size += Center_Note[i].NoteSize;

            //전 노트 정보 입력
            if (i.Equals(0))
                Center_Note[i].PreNote = null;
            else
                Center_Note[i].PreNote = Center_Note[i - 1];

            // Reading Center_Index[i] requires at least as many index entries as live notes. This
            // holds because Note_Down adds an entry for every queued note and each clear removes
            // both entries together. A mismatch here means the note's target moved, as happens
            // after a clear shifts later index entries down.
            if (Center_Note[i].IndexNum != Center_Index[i])
            {
                Center_Note[i].IndexNum = Center_Index[i];

                //게이지 5칸 넘으면 그리지 못함
                if (Total_Note_Size <= 5)
                {
                    // The note goes back into the dropping state: collider off and isDown true.
                    // NoteClick ignores any note with isDown true, so the note cannot be tapped
                    // until isDown is cleared elsewhere.
                    Center_Note[i].NoteCollider.enabled = false;
                    Center_Note[i].gameObject.SetActive(true);
                    Center_Note[i].isDown = true;
                    Center_Note[i].isGroupReady = false;
                }
            }

            // This class never sets isGroupReady to true. When it is true, GroupSetting runs once
            // for this position and the flag is then cleared, so the merge does not repeat next
            // frame.
            if (Center_Note[i].isGroupReady)
            {
                // Runs after this position's PreNote was refreshed. GroupSetting reads the note's
                // predecessors, which this pass has already updated, and the note after it, which
                // the loop has not reached yet.
                GroupSetting(i, NewNotManager.POSITION.CENTER);
                Center_Note[i].isGroupReady = false;
            }
        }
        #endregion

        #region 왼쪽
        // Reset so the left lane's capacity check counts only its own notes.
        Total_Note_Size = 0;

        for (int i = 0; i < Left_Note.Count; i++)
        {
            Left_Note[i].RealIndex = i;

            Total_Note_Size += Left_Note[i].NoteSize;

            //전 노트 정보 입력
            if (i.Equals(0))
                Left_Note[i].PreNote = null;
            else
                Left_Note[i].PreNote = Left_Note[i - 1];

            if (Left_Note[i].IndexNum != Left_Index[i])
            {
                Left_Note[i].IndexNum = Left_Index[i];

                //게이지 5칸 넘으면 그리지 못함
                if (Total_Note_Size <= 5)
                {
                    Left_Note[i].NoteCollider.enabled = false;
                    Left_Note[i].gameObject.SetActive(true);
                    Left_Note[i].isDown = true;
                    Left_Note[i].isGroupReady = false;
                }
            }

            if (Left_Note[i].isGroupReady)
            {
                GroupSetting(i, NewNotManager.POSITION.LEFT);
                Left_Note[i].isGroupReady = false;
            }
        }
        #endregion

        #region 오른쪽
        Total_Note_Size = 0;

        for (int i = 0; i < Right_Note.Count; i++)
        {
            Right_Note[i].RealIndex = i;

            Total_Note_Size += Right_Note[i].NoteSize;

            //전 노트 정보 입력
            if (i.Equals(0))
                Right_Note[i].PreNote = null;
            else
                Right_Note[i].PreNote = Right_Note[i - 1];

            if (Right_Note[i].IndexNum != Right_Index[i])
            {
                Right_Note[i].IndexNum = Right_Index[i];

                //게이지 5칸 넘으면 그리지 못함
                if (Total_Note_Size <= 5)
                {
                    Right_Note[i].NoteCollider.enabled = false;
                    Right_Note[i].gameObject.SetActive(true);
                    Right_Note[i].isDown = true;
                    Right_Note[i].isGroupReady = false;
                }
            }

            if (Right_Note[i].isGroupReady)
            {
                GroupSetting(i, NewNotManager.POSITION.RIGHT);
                Right_Note[i].isGroupReady = false;
            }
        }
        #endregion

        // Only one insert is scheduled per lane at a time: the flag blocks rescheduling until
        // InsertLeftBlock clears it, and CancelInvoke first drops any earlier pending call of that
        // name. Example: three tokens with a cool time of 1 second give three insert attempts
        // about one second apart, each scheduled in the frame after the previous attempt ran.
        if (InvokeReservation_Left.Count > 0)
        {
            if (!IsInvoke_Left)
            {
                IsInvoke_Left = true;
                CancelInvoke("InsertLeftBlock");
                Invoke("InsertLeftBlock", L_TimeLate + delay_time);
            }
        }

        if (InvokeReservation_Center.Count > 0)
        {
            if (!IsInvoke_Center)
            {
                IsInvoke_Center = true;
                CancelInvoke("InsertCenterBlock");
                Invoke("InsertCenterBlock", C_TimeLate + delay_time);
            }
        }

        if (InvokeReservation_Right.Count > 0)
        {
            if (!IsInvoke_Right)
            {
                IsInvoke_Right = true;
                CancelInvoke("InsertRightBlock");
                Invoke("InsertRightBlock", R_TimeLate + delay_time);
            }
        }
    }

    /// <summary>
    /// Delayed insert for the center lane, started only by Invoke from Update. When the lane's
    /// summed NoteSize is below 5, it moves the first queued note into the live list after the
    /// current last note. It always clears the scheduled flag and consumes one token, even when no
    /// note moved, so a waiting queue is retried only while tokens remain.
    /// </summary>
    void InsertCenterBlock()
    {
        int Total_Note_Size = 0;

        for (int i = 0; i < Center_Note.Count; i++)
            Total_Note_Size += Center_Note[i].NoteSize;

        // The capacity test is strict and checks the sum before insertion. Example: live sizes 1
        // and 2 sum to 3, so the next queued note enters whatever its own size; a sum of 5 leaves
        // it queued.
        if (Reservation_Center_Note.Count > 0 && Total_Note_Size < 5)
        {
            if (Center_Note.Count > 0)
            {
                // PreNote is set to the current last live note, which matches what Update assigns
                // next frame. IndexNum starts at the new list position, and Update replaces it
                // with the Center_Index entry if the two differ.
                Reservation_Center_Note[0].IndexNum = Center_Note.Count;
                Reservation_Center_Note[0].PreNote = Center_Note[Center_Note.Count - 1];
            }
            else
            {
                Reservation_Center_Note[0].IndexNum = 0;
                Reservation_Center_Note[0].PreNote = null;
            }

            // isUse true is what later lets NoteClick act on the note, once isDown has been
            // cleared elsewhere.
            Center_Note.Add(Reservation_Center_Note[0]);
            Center_Note[Center_Note.Count - 1].isUse = true;
            Center_Note[Center_Note.Count - 1].isDown = true;
            Center_Note[Center_Note.Count - 1].isGroupReady = false;
            Center_Note[Center_Note.Count - 1].NoteCollider.enabled = false;
            Center_Note[Center_Note.Count - 1].gameObject.SetActive(true);
            // The queue entry is removed last, so Reservation_Center_Note[0] still refers to the
            // same note in every line above.
            Reservation_Center_Note.RemoveAt(0);
        }

        IsInvoke_Center = false;
        // Index 0 exists here: Update schedules this call only while the token list is non-empty,
        // and only the insert methods remove tokens.
        InvokeReservation_Center.RemoveAt(0);
    }

    /// <summary>
    /// Left-lane version of InsertCenterBlock, with the same capacity rule and the same token
    /// handling.
    /// </summary>
    void InsertLeftBlock()
    {
        int Total_Note_Size = 0;

        for (int i = 0; i < Left_Note.Count; i++)
            Total_Note_Size += Left_Note[i].NoteSize;

        if (Reservation_Left_Note.Count > 0 && Total_Note_Size < 5)
        {
            if (Left_Note.Count >0)
            {
                Reservation_Left_Note[0].IndexNum = Left_Note.Count;
                Reservation_Left_Note[0].PreNote = Left_Note[Left_Note.Count - 1];
            }
            else
            {
                Reservation_Left_Note[0].IndexNum = 0;
                Reservation_Left_Note[0].PreNote = null;
            }

            Left_Note.Add(Reservation_Left_Note[0]);
            Left_Note[Left_Note.Count - 1].isUse = true;
            Left_Note[Left_Note.Count - 1].isDown = true;
            Left_Note[Left_Note.Count - 1].isGroupReady = false;
            Left_Note[Left_Note.Count - 1].NoteCollider.enabled = false;
            Left_Note[Left_Note.Count - 1].gameObject.SetActive(true);
            Reservation_Left_Note.RemoveAt(0);
        }

        IsInvoke_Left = false;
        InvokeReservation_Left.RemoveAt(0);
    }

    /// <summary>
    /// Right-lane version of InsertCenterBlock, with the same capacity rule and the same token
    /// handling.
    /// </summary>
    void InsertRightBlock()
    {
        int Total_Note_Size = 0;

        for (int i = 0; i < Right_Note.Count; i++)
            Total_Note_Size += Right_Note[i].NoteSize;

        if (Reservation_Right_Note.Count > 0 && Total_Note_Size < 5)
        {
            if (Right_Note.Count > 0)
            {
                Reservation_Right_Note[0].IndexNum = Right_Note.Count;
                Reservation_Right_Note[0].PreNote = Right_Note[Right_Note.Count - 1];
            }
            else
            {
                Reservation_Right_Note[0].IndexNum = 0;
                Reservation_Right_Note[0].PreNote = null;
            }

            Right_Note.Add(Reservation_Right_Note[0]);
            Right_Note[Right_Note.Count - 1].isUse = true;
            Right_Note[Right_Note.Count - 1].isDown = true;
            Right_Note[Right_Note.Count - 1].isGroupReady = false;
            Right_Note[Right_Note.Count - 1].NoteCollider.enabled = false;
            Right_Note[Right_Note.Count - 1].gameObject.SetActive(true);
            Reservation_Right_Note.RemoveAt(0);
        }

        IsInvoke_Right = false;
        InvokeReservation_Right.RemoveAt(0);
    }

    /// <summary>
    /// Merges the NORMAL note at position i of the chosen lane with its neighbours into a pair or a
    /// triple. All members get a fresh id from the lane counter, the size suffix on their note
    /// sprite where the branch sets it, and one group marker on the earliest member. A single note
    /// next to a full triple falls through unchanged, so groups never exceed three.
    /// </summary>
    void GroupSetting(int i, POSITION pos)
    {
        switch (pos)
        {
            case POSITION.CENTER:
                // Only NORMAL notes start a merge. SKILL, TAP and CASTING notes return here
                // without changes.
                if (!Center_Note[i].eType.Equals(NewNote.NOTETYPE.NORMAL))
                    return;

                // The current note is already in a pair. Example for the first branch: predecessor
                // A is single, and this note B is paired with the next note C. All three become
                // one triple under a new id, their sprites end in 3, and the marker sits on A.
                if (Center_Note[i].GroupCont.Equals(2))
                {//내가 2개의 노트가 있음
                    if (Center_Note[i].PreNote != null && Center_Note[i].PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                    {//전 노트와 합쳐지냐
                        if (i + 1 < Center_Note.Count && Center_Note[i].PreNote.GroupCont.Equals(1) && Center_Note[i + 1].GroupCont.Equals(2))
                        {//전에꺼가 1개고 +뒤에가 2개엿냐 (선행 1개가 비활성됨.) 
                            //모두 3개
                            Center_Note[i].Group = StateGroupIndex_Center;
                            Center_Note[i].GroupCont = 3;
                            Center_Note[i].NoteImg.spriteName = Center_Note[i].NoteImgstr + "3";

                            Center_Note[i].PreNote.Group = StateGroupIndex_Center;
                            Center_Note[i].PreNote.GroupCont = 3;
                            Center_Note[i].PreNote.NoteImg.spriteName = Center_Note[i].PreNote.NoteImgstr + "3";

                            Center_Note[i + 1].Group = StateGroupIndex_Center;
                            Center_Note[i + 1].GroupCont = 3;
                            Center_Note[i + 1].NoteImg.spriteName = Center_Note[i + 1].NoteImgstr + "3";

                            // Every member's marker is switched off first, then the earliest one
                            // is switched on, which leaves exactly one marker per group. The order
                            // of these lines matters.
                            Center_Note[i].GroupImg.enabled = false;
                            Center_Note[i].PreNote.GroupImg.enabled = false;
                            Center_Note[i + 1].GroupImg.enabled = false;

                            Center_Note[i].PreNote.GroupImg.enabled = true;
                            Center_Note[i].PreNote.GroupImg.spriteName = "group_3";
                            //전노트 group_cont변경

                            StateGroupIndex_Center++;
                        }
                        else
                        {//꼭대기 노트 합쳐 3개 되고
                            // Second case: the predecessor is already paired with the note before
                            // it, and this note is paired with the next one. This note joins the
                            // earlier pair as a triple under a new id, with the marker on the
                            // earliest of the three. The next note is split off as a single with
                            // Group -1 and no marker.
                            if (i + 1 < Center_Note.Count && Center_Note[i].PreNote.PreNote != null && Center_Note[i].PreNote.GroupCont.Equals(2) && Center_Note[i + 1].GroupCont.Equals(2))
                            {//난 2개 뒤에꺼도 2개 전에것이 2개면 셋으로 합쳐진다 성립조건(i를 fadeout 시킴)                                                          
                                Center_Note[i].GroupImg.enabled = false;

                                Center_Note[i].GroupCont = 3;
                                Center_Note[i].Group = StateGroupIndex_Center;

                                Center_Note[i].PreNote.GroupCont = 3;
                                Center_Note[i].PreNote.Group = StateGroupIndex_Center;

                                Center_Note[i].PreNote.PreNote.Group = StateGroupIndex_Center;
                                Center_Note[i].PreNote.PreNote.GroupCont = 3;

                                Center_Note[i].PreNote.PreNote.GroupImg.enabled = true;
                                Center_Note[i].PreNote.PreNote.GroupImg.spriteName = "group_3";

                                Center_Note[i + 1].GroupCont = 1;
                                Center_Note[i + 1].Group = -1;
                                Center_Note[i + 1].GroupImg.enabled = false;

                                StateGroupIndex_Center++;
                            }
                        }
                    }
                }
                else if (Center_Note[i].GroupCont.Equals(3))
                {
                    //맨위 3개 있는데
                    if (i + 2 < Center_Note.Count && i + 1 < Center_Note.Count && Center_Note[i].PreNote != null && Center_Note[i].PreNote.GroupCont.Equals(1))
                    {//전에껀 1개
                        // The current note starts a triple with the next two notes, and its
                        // predecessor is single. The predecessor becomes the first member of a new
                        // triple with this note and the next one, and carries the marker. The note
                        // two places on drops to a single with Group -1 and GroupCont 1. The guard
                        // checks that both following positions exist.
                        Center_Note[i].GroupImg.enabled = false;//자기꺼 그룹어서 3개 넘어올때 꺼짐                                                                           
                        Center_Note[i].Group = StateGroupIndex_Center;
                        Center_Note[i].PreNote.GroupCont = 3;
                        Center_Note[i].PreNote.Group = StateGroupIndex_Center;

                        Center_Note[i].PreNote.GroupImg.enabled = true;
                        Center_Note[i].PreNote.GroupImg.spriteName = "group_3";

                        Center_Note[i + 1].Group = StateGroupIndex_Center;
                        Center_Note[i + 2].Group = -1;
                        Center_Note[i + 2].GroupCont = 1;
                        StateGroupIndex_Center++;
                    }
                }
                else
                {
                    // The current note is single. With a single NORMAL predecessor, the two become
                    // a pair with sprites ending in 2 and a group_2 marker on the predecessor.
                    // With a paired predecessor whose own predecessor is NORMAL, all three become
                    // a triple. A predecessor of any other size, such as a full triple, leaves the
                    // note ungrouped.
                    if (Center_Note[i].PreNote != null)
                    {
                        if (Center_Note[i].PreNote.GroupCont.Equals(1))
                        {//전에 노트 1개 있을때
                            if (Center_Note[i].PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                            {
                                Center_Note[i].Group = StateGroupIndex_Center;
                                Center_Note[i].GroupCont = 2;
                                Center_Note[i].NoteImg.spriteName = Center_Note[i].NoteImgstr + "2";

                                Center_Note[i].PreNote.Group = StateGroupIndex_Center;
                                Center_Note[i].PreNote.GroupCont = 2;
                                Center_Note[i].PreNote.NoteImg.spriteName = Center_Note[i].PreNote.NoteImgstr + "2";

                                Center_Note[i].GroupImg.enabled = false;
                                Center_Note[i].PreNote.GroupImg.enabled = false;

                                Center_Note[i].PreNote.GroupImg.enabled = true;
                                Center_Note[i].PreNote.GroupImg.spriteName = "group_2";

                                StateGroupIndex_Center++;
                            }

                        }
                        else if (Center_Note[i].PreNote.GroupCont.Equals(2))
                        {
                            //전에 노트 2개 있을때
                            if (Center_Note[i].PreNote.PreNote != null && Center_Note[i].PreNote.PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                            {
                                Center_Note[i].Group = StateGroupIndex_Center;
                                Center_Note[i].GroupCont = 3;
                                Center_Note[i].NoteImg.spriteName = Center_Note[i].NoteImgstr + "3";

                                Center_Note[i].PreNote.Group = StateGroupIndex_Center;
                                Center_Note[i].PreNote.GroupCont = 3;
                                Center_Note[i].PreNote.NoteImg.spriteName = Center_Note[i].PreNote.NoteImgstr + "3";

                                Center_Note[i].PreNote.PreNote.Group = StateGroupIndex_Center;
                                Center_Note[i].PreNote.PreNote.GroupCont = 3;
                                Center_Note[i].PreNote.PreNote.NoteImg.spriteName = Center_Note[i].PreNote.PreNote.NoteImgstr + "3";

                                Center_Note[i].GroupImg.enabled = false;
                                Center_Note[i].PreNote.GroupImg.enabled = false;
                                Center_Note[i].PreNote.PreNote.GroupImg.enabled = false;

                                Center_Note[i].PreNote.PreNote.GroupImg.enabled = true;
                                Center_Note[i].PreNote.PreNote.GroupImg.spriteName = "group_3";

                                StateGroupIndex_Center++;
                            }
                            else
                            {
                                //여기에 들어오면 오류임
                                DefineClass.Log("여기 들어오셧으면 뭔가 이상한거임");
                            }

                        }
                        else
                        {
                            //여기에 들어오면 오류임
                        }
                    }
                }

                break;
            // Left-lane copy of the center rules, using Left_Note and StateGroupIndex_Left.
            case POSITION.LEFT:
                if (!Left_Note[i].eType.Equals(NewNote.NOTETYPE.NORMAL))
                    return;

                if (Left_Note[i].GroupCont.Equals(2))
                {//내가 2개의 노트가 있음
                    if (Left_Note[i].PreNote != null && Left_Note[i].PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                    {//전 노트와 합쳐지냐
                        if (i + 1 < Left_Note.Count && Left_Note[i].PreNote.GroupCont.Equals(1) && Left_Note[i + 1].GroupCont.Equals(2))
                        {//전에꺼가 1개고 +뒤에가 2개엿냐 (선행 1개가 비활성됨.) 
                            //모두 3개
                            Left_Note[i].Group = StateGroupIndex_Left;
                            Left_Note[i].GroupCont = 3;
                            Left_Note[i].NoteImg.spriteName = Left_Note[i].NoteImgstr + "3";

                            Left_Note[i].PreNote.Group = StateGroupIndex_Left;
                            Left_Note[i].PreNote.GroupCont = 3;
                            Left_Note[i].PreNote.NoteImg.spriteName = Left_Note[i].PreNote.NoteImgstr + "3";

                            Left_Note[i + 1].Group = StateGroupIndex_Left;
                            Left_Note[i + 1].GroupCont = 3;
                            Left_Note[i + 1].NoteImg.spriteName = Left_Note[i + 1].NoteImgstr + "3";

                            Left_Note[i].GroupImg.enabled = false;
                            Left_Note[i].PreNote.GroupImg.enabled = false;
                            Left_Note[i + 1].GroupImg.enabled = false;

                            Left_Note[i].PreNote.GroupImg.enabled = true;
                            Left_Note[i].PreNote.GroupImg.spriteName = "group_3";
                            //전노트 group_cont변경

                            StateGroupIndex_Left++;
                        }
                        else
                        {//꼭대기 노트 합쳐 3개 되고
                            if (i + 1 < Left_Note.Count && Left_Note[i].PreNote.PreNote != null && Left_Note[i].PreNote.GroupCont.Equals(2) && Left_Note[i + 1].GroupCont.Equals(2))
                            {//난 2개 뒤에꺼도 2개 전에것이 2개면 셋으로 합쳐진다 성립조건(i를 fadeout 시킴)                                                          
                                Left_Note[i].GroupImg.enabled = false;

                                Left_Note[i].GroupCont = 3;
                                Left_Note[i].Group = StateGroupIndex_Left;

                                Left_Note[i].PreNote.GroupCont = 3;
                                Left_Note[i].PreNote.Group = StateGroupIndex_Left;

                                Left_Note[i].PreNote.PreNote.Group = StateGroupIndex_Left;
                                Left_Note[i].PreNote.PreNote.GroupCont = 3;

                                Left_Note[i].PreNote.PreNote.GroupImg.enabled = true;
                                Left_Note[i].PreNote.PreNote.GroupImg.spriteName = "group_3";

                                Left_Note[i + 1].GroupCont = 1;
                                Left_Note[i + 1].Group = -1;
                                Left_Note[i + 1].GroupImg.enabled = false;

                                StateGroupIndex_Left++;
                            }
                        }
                    }
                }
                else if (Left_Note[i].GroupCont.Equals(3))
                {
                    //맨위 3개 있는데
                    if (i + 2 < Left_Note.Count && i + 1 < Left_Note.Count && Left_Note[i].PreNote != null && Left_Note[i].PreNote.GroupCont.Equals(1))
                    {//전에껀 1개
                        Left_Note[i].GroupImg.enabled = false;//자기꺼 그룹어서 3개 넘어올때 꺼짐                                                                           
                        Left_Note[i].Group = StateGroupIndex_Left;
                        Left_Note[i].PreNote.GroupCont = 3;
                        Left_Note[i].PreNote.Group = StateGroupIndex_Left;

                        Left_Note[i].PreNote.GroupImg.enabled = true;
                        Left_Note[i].PreNote.GroupImg.spriteName = "group_3";

                        Left_Note[i + 1].Group = StateGroupIndex_Left;
                        Left_Note[i + 2].Group = -1;
                        Left_Note[i + 2].GroupCont = 1;
                        StateGroupIndex_Left++;
                    }
                }
                else
                {
                    if (Left_Note[i].PreNote != null)
                    {
                        if (Left_Note[i].PreNote.GroupCont.Equals(1))
                        {//전에 노트 1개 있을때
                            if (Left_Note[i].PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                            {
                                Left_Note[i].Group = StateGroupIndex_Left;
                                Left_Note[i].GroupCont = 2;
                                Left_Note[i].NoteImg.spriteName = Left_Note[i].NoteImgstr + "2";

                                Left_Note[i].PreNote.Group = StateGroupIndex_Left;
                                Left_Note[i].PreNote.GroupCont = 2;
                                Left_Note[i].PreNote.NoteImg.spriteName = Left_Note[i].PreNote.NoteImgstr + "2";

                                Left_Note[i].GroupImg.enabled = false;
                                Left_Note[i].PreNote.GroupImg.enabled = false;

                                Left_Note[i].PreNote.GroupImg.enabled = true;
                                Left_Note[i].PreNote.GroupImg.spriteName = "group_2";

                                StateGroupIndex_Left++;
                            }

                        }
                        else if (Left_Note[i].PreNote.GroupCont.Equals(2))
                        {
                            //전에 노트 2개 있을때
                            if (Left_Note[i].PreNote.PreNote != null && Left_Note[i].PreNote.PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                            {
                                Left_Note[i].Group = StateGroupIndex_Left;
                                Left_Note[i].GroupCont = 3;
                                Left_Note[i].NoteImg.spriteName = Left_Note[i].NoteImgstr + "3";

                                Left_Note[i].PreNote.Group = StateGroupIndex_Left;
                                Left_Note[i].PreNote.GroupCont = 3;
                                Left_Note[i].PreNote.NoteImg.spriteName = Left_Note[i].PreNote.NoteImgstr + "3";

                                Left_Note[i].PreNote.PreNote.Group = StateGroupIndex_Left;
                                Left_Note[i].PreNote.PreNote.GroupCont = 3;
                                Left_Note[i].PreNote.PreNote.NoteImg.spriteName = Left_Note[i].PreNote.PreNote.NoteImgstr + "3";

                                Left_Note[i].GroupImg.enabled = false;
                                Left_Note[i].PreNote.GroupImg.enabled = false;
                                Left_Note[i].PreNote.PreNote.GroupImg.enabled = false;

                                Left_Note[i].PreNote.PreNote.GroupImg.enabled = true;
                                Left_Note[i].PreNote.PreNote.GroupImg.spriteName = "group_3";

                                StateGroupIndex_Left++;
                            }
                            else
                            {
                                //여기에 들어오면 오류임
                                DefineClass.Log("여기 들어오셧으면 뭔가 이상한거임");
                            }

                        }
                        else
                        {
                            //여기에 들어오면 오류임
                        }
                    }
                }

                break;
            // Right-lane copy of the center rules, using Right_Note and StateGroupIndex_Right.
            case POSITION.RIGHT:

                if (!Right_Note[i].eType.Equals(NewNote.NOTETYPE.NORMAL))
                    return;

                if (Right_Note[i].GroupCont.Equals(2))
                {//내가 2개의 노트가 있음
                    if (Right_Note[i].PreNote != null && Right_Note[i].PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                    {//전 노트와 합쳐지냐
                        if (i + 1 < Right_Note.Count && Right_Note[i].PreNote.GroupCont.Equals(1) && Right_Note[i + 1].GroupCont.Equals(2))
                        {//전에꺼가 1개고 +뒤에가 2개엿냐 (선행 1개가 비활성됨.) 
                            //모두 3개
                            Right_Note[i].Group = StateGroupIndex_Right;
                            Right_Note[i].GroupCont = 3;
                            Right_Note[i].NoteImg.spriteName = Right_Note[i].NoteImgstr + "3";

                            Right_Note[i].PreNote.Group = StateGroupIndex_Right;
                            Right_Note[i].PreNote.GroupCont = 3;
                            Right_Note[i].PreNote.NoteImg.spriteName = Right_Note[i].PreNote.NoteImgstr + "3";

                            Right_Note[i + 1].Group = StateGroupIndex_Right;
                            Right_Note[i + 1].GroupCont = 3;
                            Right_Note[i + 1].NoteImg.spriteName = Right_Note[i + 1].NoteImgstr + "3";

                            Right_Note[i].GroupImg.enabled = false;
                            Right_Note[i].PreNote.GroupImg.enabled = false;
                            Right_Note[i + 1].GroupImg.enabled = false;

                            Right_Note[i].PreNote.GroupImg.enabled = true;
                            Right_Note[i].PreNote.GroupImg.spriteName = "group_3";
                            //전노트 group_cont변경

                            StateGroupIndex_Right++;
                        }
                        else
                        {//꼭대기 노트 합쳐 3개 되고
                            if (i + 1 < Right_Note.Count && Right_Note[i].PreNote.PreNote != null && Right_Note[i].PreNote.GroupCont.Equals(2) && Right_Note[i + 1].GroupCont.Equals(2))
                            {//난 2개 뒤에꺼도 2개 전에것이 2개면 셋으로 합쳐진다 성립조건(i를 fadeout 시킴)                                                          
                                Right_Note[i].GroupImg.enabled = false;

                                Right_Note[i].GroupCont = 3;
                                Right_Note[i].Group = StateGroupIndex_Right;

                                Right_Note[i].PreNote.GroupCont = 3;
                                Right_Note[i].PreNote.Group = StateGroupIndex_Right;

                                Right_Note[i].PreNote.PreNote.Group = StateGroupIndex_Right;
                                Right_Note[i].PreNote.PreNote.GroupCont = 3;

                                Right_Note[i].PreNote.PreNote.GroupImg.enabled = true;
                                Right_Note[i].PreNote.PreNote.GroupImg.spriteName = "group_3";

                                Right_Note[i + 1].GroupCont = 1;
                                Right_Note[i + 1].Group = -1;
                                Right_Note[i + 1].GroupImg.enabled = false;

                                StateGroupIndex_Right++;
                            }
                        }
                    }
                }
                else if (Right_Note[i].GroupCont.Equals(3))
                {
                    //맨위 3개 있는데
                    if (i + 2 < Right_Note.Count && i + 1 < Right_Note.Count && Right_Note[i].PreNote != null && Right_Note[i].PreNote.GroupCont.Equals(1))
                    {//전에껀 1개
                        Right_Note[i].GroupImg.enabled = false;//자기꺼 그룹어서 3개 넘어올때 꺼짐                                                                           
                        Right_Note[i].Group = StateGroupIndex_Right;
                        Right_Note[i].PreNote.GroupCont = 3;
                        Right_Note[i].PreNote.Group = StateGroupIndex_Right;

                        Right_Note[i].PreNote.GroupImg.enabled = true;
                        Right_Note[i].PreNote.GroupImg.spriteName = "group_3";

                        Right_Note[i + 1].Group = StateGroupIndex_Right;
                        Right_Note[i + 2].Group = -1;
                        Right_Note[i + 2].GroupCont = 1;
                        StateGroupIndex_Right++;
                    }
                }
                else
                {
                    if (Right_Note[i].PreNote != null)
                    {
                        if (Right_Note[i].PreNote.GroupCont.Equals(1))
                        {//전에 노트 1개 있을때
                            if (Right_Note[i].PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                            {
                                Right_Note[i].Group = StateGroupIndex_Right;
                                Right_Note[i].GroupCont = 2;
                                Right_Note[i].NoteImg.spriteName = Right_Note[i].NoteImgstr + "2";
                                Right_Note[i].PreNote.Group = StateGroupIndex_Right;
                                Right_Note[i].PreNote.GroupCont = 2;
                                Right_Note[i].PreNote.NoteImg.spriteName = Right_Note[i].PreNote.NoteImgstr + "2";

                                Right_Note[i].GroupImg.enabled = false;
                                Right_Note[i].PreNote.GroupImg.enabled = false;

                                Right_Note[i].PreNote.GroupImg.enabled = true;
                                Right_Note[i].PreNote.GroupImg.spriteName = "group_2";

                                StateGroupIndex_Right++;
                            }

                        }
                        else if (Right_Note[i].PreNote.GroupCont.Equals(2))
                        {
                            //전에 노트 2개 있을때
                            if (Right_Note[i].PreNote.PreNote != null && Right_Note[i].PreNote.PreNote.eType.Equals(NewNote.NOTETYPE.NORMAL))
                            {
                                Right_Note[i].Group = StateGroupIndex_Right;
                                Right_Note[i].GroupCont = 3;
                                Right_Note[i].NoteImg.spriteName = Right_Note[i].NoteImgstr + "3";

                                Right_Note[i].PreNote.Group = StateGroupIndex_Right;
                                Right_Note[i].PreNote.GroupCont = 3;
                                Right_Note[i].PreNote.NoteImg.spriteName = Right_Note[i].PreNote.NoteImgstr + "3";

                                Right_Note[i].PreNote.PreNote.Group = StateGroupIndex_Right;
                                Right_Note[i].PreNote.PreNote.GroupCont = 3;
                                Right_Note[i].PreNote.PreNote.NoteImg.spriteName = Right_Note[i].PreNote.PreNote.NoteImgstr + "3";

                                Right_Note[i].GroupImg.enabled = false;
                                Right_Note[i].PreNote.GroupImg.enabled = false;
                                Right_Note[i].PreNote.PreNote.GroupImg.enabled = false;

                                Right_Note[i].PreNote.PreNote.GroupImg.enabled = true;
                                Right_Note[i].PreNote.PreNote.GroupImg.spriteName = "group_3";

                                StateGroupIndex_Right++;
                            }
                            else
                            {
                                //여기에 들어오면 오류임
                                DefineClass.Log("여기 들어오셧으면 뭔가 이상한거임");
                            }

                        }
                        else
                        {
                            //여기에 들어오면 오류임
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Returns the pool position of the first unclaimed note (isMake false) in the pool for this
    /// type. When every note in that pool is claimed, the pool grows by one, so a listed type never
    /// gets -1. The caller marks the note claimed; until it does, the same index is returned again.
    /// Any other type value leaves -1.
    /// </summary>
    private int GetIndex(NewNote.NOTETYPE noteType)
    {
        // -1 marks "nothing free found" and triggers pool growth below.
        int index = -1;

        switch (noteType)
        {
        case NewNote.NOTETYPE.NORMAL:
        case NewNote.NOTETYPE.SKILL_0:
        case NewNote.NOTETYPE.SKILL_1:
        case NewNote.NOTETYPE.TAP:
            {
                // Linear scan where the first free note wins. Released notes keep their pool
                // positions, so lower positions are reused first.
                for (int i = 0; i < AllNote_Normal.Count; i++)
                {
                    if (!AllNote_Normal[i].isMake)
                    {
                        index = i;
                        break;
                    }
                }

                //다 사용시 추가생성
                if (index.Equals(-1))
                {
                    // CreateNormalNote appends, so the new note is the last element.
                    CreateNormalNote();
                    index = AllNote_Normal.Count - 1;
                }
            }

            break;

        case NewNote.NOTETYPE.CASTING_0:
        case NewNote.NOTETYPE.CASTING_1:
            {
                for (int i = 0; i < AllNote_Long.Count; i++)
                {
                    if (!AllNote_Long[i].isMake)
                    {
                        index = i;
                        break;
                    }
                }

                //다 사용시 추가생성
                if (index.Equals(-1))
                {
                    CreateLongNote();
                    index = AllNote_Long.Count - 1;
                }
            }
            break;
        }

        return index;
    }

    /// <summary>
    /// Maps note type and attack kind to an outline sprite base. Normal and skill notes get a
    /// colour name, casting notes the same name with a casting suffix, and taps one base whatever
    /// the attack kind. Unmatched combinations return an empty string. Callers add suffixes:
    /// Note_Down adds 00 for taps, and NoteClick adds 01 and 02 as a tap is hit.
    /// </summary>
    string GetOutLineTexture(NewNote.NOTETYPE noteType, NewNote.ATTACKTYPE atkType)
    {
        string NoteImgstr = string.Empty;

        switch (noteType)
        {
        case NewNote.NOTETYPE.NORMAL:
        case NewNote.NOTETYPE.SKILL_0:
        case NewNote.NOTETYPE.SKILL_1:

            switch (atkType)
            {
            case NewNote.ATTACKTYPE.ATK:
                NoteImgstr = "skill_red";
                break;

            case NewNote.ATTACKTYPE.DEF:
                NoteImgstr = "skill_blue";
                break;

            case NewNote.ATTACKTYPE.SUP:
                NoteImgstr = "skill_green";
                break;
            }
            break;

        case NewNote.NOTETYPE.CASTING_0:
        case NewNote.NOTETYPE.CASTING_1:

            switch (atkType)
            {
            case NewNote.ATTACKTYPE.ATK:
                NoteImgstr = "skill_red_casting";
                break;

            case NewNote.ATTACKTYPE.DEF:
                NoteImgstr = "skill_blue_casting";
                break;

            case NewNote.ATTACKTYPE.SUP:
                NoteImgstr = "skill_green_casting";
                break;
            }

            break;

        case NewNote.NOTETYPE.TAP:
            NoteImgstr = "disblock";
            break;
        }

        return NoteImgstr;
    }

    /// <summary>
    /// Gauge sprite for casting notes only, chosen by attack kind. Every other type returns an
    /// empty string. Only the casting branch of Note_Down calls it.
    /// </summary>
    string GetGageTexture(NewNote.NOTETYPE noteType, NewNote.ATTACKTYPE atkType)
    {
        string NoteImgstr = string.Empty;

        switch (noteType)
        {
        case NewNote.NOTETYPE.CASTING_0:
        case NewNote.NOTETYPE.CASTING_1:

            switch (atkType)
            {
            case NewNote.ATTACKTYPE.ATK:
                NoteImgstr = "casting_red_ef";
                break;

            case NewNote.ATTACKTYPE.DEF:
                NoteImgstr = "casting_blue_ef";
                break;

            case NewNote.ATTACKTYPE.SUP:
                NoteImgstr = "casting_green_ef";
                break;
            }

            break;
        }

        return NoteImgstr;
    }

    /// <summary>
    /// Spawns one note on a lane. It claims a pooled object and sets its sprites, type, attack kind
    /// and size. It then appends the note to the lane queue with a predicted IndexNum and a PreNote
    /// link to the previous queued note, records its slot offset in the lane index list and adds
    /// one insert token. Last, it calls the note's Init and hands the note to the lane start
    /// transform. The note becomes live later, when a scheduled insert moves it.
    /// </summary>
    public void Note_Down(NewNote.NOTETYPE noteType, NewNote.POSITION posNote, NewNote.ATTACKTYPE atkType, string imgCode)
    {
        // Every lane case overwrites this. The initial value is used only for a position outside
        // the three cases.
        Transform tempStartPos = Start_Pos_Left;
        int index = 0;        

        // GetIndex picks from the same pool the switch below reads from, so the type and the pool
        // always match here.
        index = GetIndex(noteType);        

        switch (noteType)
        {
        case NewNote.NOTETYPE.NORMAL:
        case NewNote.NOTETYPE.SKILL_0:
        case NewNote.NOTETYPE.SKILL_1:
        case NewNote.NOTETYPE.TAP:

            AllNote_Normal[index].isMake = true;
            // imgCode is stored as the sprite base. GroupSetting appends 2 or 3 to it when the
            // note joins a pair or a triple, just as 1 is appended below for a single note.
            AllNote_Normal[index].NoteImgstr = imgCode;

            if (noteType.Equals(NewNote.NOTETYPE.NORMAL))
            {
                // The atlas is chosen by substring. A code containing any of 001 through 010 uses
                // element 0, and one containing any of 011 through 020 uses element 1; the first
                // list wins if both match. A code matching neither keeps whatever atlas the pooled
                // note last had.
                if (imgCode.Contains("001") || imgCode.Contains("002") || imgCode.Contains("003") || imgCode.Contains("004")
                    || imgCode.Contains("005") || imgCode.Contains("006") || imgCode.Contains("007") || imgCode.Contains("008") || imgCode.Contains("009")
                    || imgCode.Contains("010"))
                {
                    AllNote_Normal[index].NoteImg.atlas = NomalSkill_icon[0];
                }
                else if (imgCode.Contains("011") || imgCode.Contains("012") || imgCode.Contains("013") || imgCode.Contains("014")
                    || imgCode.Contains("015") || imgCode.Contains("016") || imgCode.Contains("017") || imgCode.Contains("018") || imgCode.Contains("019")
                    || imgCode.Contains("020"))
                {
                    AllNote_Normal[index].NoteImg.atlas = NomalSkill_icon[1];
                }

                AllNote_Normal[index].NoteImg.spriteName = imgCode + "1";
            }
            else if (noteType.Equals(NewNote.NOTETYPE.TAP))
            {
                // For taps, the stored base is the outline name instead of imgCode, because
                // NoteClick builds the tap's hit-step sprites from NoteImgstr.
                AllNote_Normal[index].NoteImgstr = GetOutLineTexture(noteType, atkType);
            }
            else
            {
                // Skill notes use the Skill_icon atlases and the bare imgCode as their sprite,
                // without a size suffix.
                if (imgCode.Contains("001") || imgCode.Contains("002") || imgCode.Contains("003") || imgCode.Contains("004")
                    || imgCode.Contains("005") || imgCode.Contains("006") || imgCode.Contains("007") || imgCode.Contains("008") || imgCode.Contains("009")
                    || imgCode.Contains("010"))
                {
                    AllNote_Normal[index].NoteImg.atlas = Skill_icon[0];
                }
                else if (imgCode.Contains("011") || imgCode.Contains("012") || imgCode.Contains("013") || imgCode.Contains("014")
                    || imgCode.Contains("015") || imgCode.Contains("016") || imgCode.Contains("017") || imgCode.Contains("018") || imgCode.Contains("019")
                    || imgCode.Contains("020"))
                {
                    AllNote_Normal[index].NoteImg.atlas = Skill_icon[1];
                }

                AllNote_Normal[index].NoteImg.spriteName = imgCode;
            }
            
            AllNote_Normal[index].eType = noteType;
            AllNote_Normal[index].PosType = posNote;
            AllNote_Normal[index].eAttType = atkType;
            // Size 1 counts as one unit toward the lane's capacity of five in Update and in the
            // insert methods.
            AllNote_Normal[index].NoteSize = 1;

            if (noteType.Equals(NewNote.NOTETYPE.TAP))
            {
                // Taps hide the icon and show only a smaller outline whose sprite starts at step
                // 00. Other notes show the icon inside a taller outline.
                AllNote_Normal[index].NoteImg.gameObject.SetActive(false);                

                AllNote_Normal[index].OutLineImg.width = 142;
                AllNote_Normal[index].OutLineImg.height = 138;
                AllNote_Normal[index].OutLineImg.spriteName = GetOutLineTexture(noteType, atkType) + "00";
            }
            else
            {
                AllNote_Normal[index].NoteImg.gameObject.SetActive(true);                
                
                AllNote_Normal[index].OutLineImg.width = 156;
                AllNote_Normal[index].OutLineImg.height = 290;
                AllNote_Normal[index].OutLineImg.spriteName = GetOutLineTexture(noteType, atkType);
            }

            switch (posNote)
            {
            case NewNote.POSITION.LEFT:
                tempStartPos = Start_Pos_Left;

                // The index entry is the lane's slot total before this note. Example: on an empty
                // left lane, a normal note records 0 and Left_Size becomes 1; a casting note after
                // it records 1 and Left_Size becomes 3; a normal note after that records 3.
                Left_Index.Add(Left_Size);
                Left_Size++;

                Reservation_Left_Note.Add(AllNote_Normal[index]);

                // PreNote is set here only when the queue already holds an earlier note.
                if (Reservation_Left_Note.Count - 2 > -1)
                    AllNote_Normal[index].PreNote = Reservation_Left_Note[Reservation_Left_Note.Count - 2];

                // Predicted IndexNum is one past the previous queued note, plus one more when that
                // note is a casting note, which takes two slots. With no predecessor, it is the
                // live count plus the queue count minus one. Example: two live notes with this as
                // the only queued note give 2 + 1 - 1 = 2.
                if (AllNote_Normal[index].PreNote != null)
                    AllNote_Normal[index].IndexNum = AllNote_Normal[index].PreNote.IndexNum + 1;
                else
                    AllNote_Normal[index].IndexNum = Left_Note.Count + Reservation_Left_Note.Count - 1;

                if (AllNote_Normal[index].PreNote != null)
                    if (AllNote_Normal[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_0) ||
                        AllNote_Normal[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                    {
                        AllNote_Normal[index].IndexNum += 1;
                    }

                // Queue position for now. Update replaces it with the live-list position once the
                // note has been inserted.
                AllNote_Normal[index].RealIndex = Reservation_Left_Note.Count - 1;
                
                // One token per queued note, so Update schedules an insert attempt for it.
                InvokeReservation_Left.Add(0);
                break;
            // Center case: the same steps as the left case, on the center lists and counters.
            case NewNote.POSITION.CENTER:
                tempStartPos = Start_Pos_Center;

                Center_Index.Add(Center_Size);
                Center_Size++;

                Reservation_Center_Note.Add(AllNote_Normal[index]);

                if (Reservation_Center_Note.Count - 2 > -1)
                    AllNote_Normal[index].PreNote = Reservation_Center_Note[Reservation_Center_Note.Count - 2];

                if (AllNote_Normal[index].PreNote != null)
                    AllNote_Normal[index].IndexNum = AllNote_Normal[index].PreNote.IndexNum + 1;
                else
                    AllNote_Normal[index].IndexNum = Center_Note.Count + Reservation_Center_Note.Count - 1;

                if (AllNote_Normal[index].PreNote != null)
                    if (AllNote_Normal[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_0) ||
                        AllNote_Normal[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                    {
                        AllNote_Normal[index].IndexNum += 1;
                    }

                AllNote_Normal[index].RealIndex = Reservation_Center_Note.Count - 1;
                InvokeReservation_Center.Add(0);
                break;
            // Right case: the same steps as the left case, on the right lists and counters.
            case NewNote.POSITION.RIGHT:
                tempStartPos = Start_Pos_Right;

                Right_Index.Add(Right_Size);
                Right_Size++;

                Reservation_Right_Note.Add(AllNote_Normal[index]);

                if (Reservation_Right_Note.Count - 2 > -1)
                    AllNote_Normal[index].PreNote = Reservation_Right_Note[Reservation_Right_Note.Count - 2];

                if (AllNote_Normal[index].PreNote != null)
                    AllNote_Normal[index].IndexNum = AllNote_Normal[index].PreNote.IndexNum + 1;
                else
                    AllNote_Normal[index].IndexNum = Right_Note.Count + Reservation_Right_Note.Count - 1;

                if (AllNote_Normal[index].PreNote != null)
                    if (AllNote_Normal[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_0) ||
                        AllNote_Normal[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                    {
                        AllNote_Normal[index].IndexNum += 1;
                    }

                AllNote_Normal[index].RealIndex = Reservation_Right_Note.Count - 1;
                InvokeReservation_Right.Add(0);
                break;
            }

            // The note's own setup runs after all the fields above are filled in. The note then
            // moves under the lane start transform.
            AllNote_Normal[index].Init();

            DefineClass.ParentChildObj(tempStartPos.gameObject, AllNote_Normal[index].gameObject);
            break;

        case NewNote.NOTETYPE.CASTING_0:
        case NewNote.NOTETYPE.CASTING_1:

            // Casting notes leave NoteImgstr unchanged and use the bare imgCode as their sprite.
            AllNote_Long[index].isMake = true;

            if (imgCode.Contains("001") || imgCode.Contains("002") || imgCode.Contains("003") || imgCode.Contains("004")
                || imgCode.Contains("005") || imgCode.Contains("006") || imgCode.Contains("007") || imgCode.Contains("008") || imgCode.Contains("009")
                || imgCode.Contains("010"))
            {
                AllNote_Long[index].NoteImg.atlas = Skill_icon[0];
            }
            else if (imgCode.Contains("011") || imgCode.Contains("012") || imgCode.Contains("013") || imgCode.Contains("014")
                || imgCode.Contains("015") || imgCode.Contains("016") || imgCode.Contains("017") || imgCode.Contains("018") || imgCode.Contains("019")
                || imgCode.Contains("020"))
            {
                AllNote_Long[index].NoteImg.atlas = Skill_icon[1];
            }

            AllNote_Long[index].NoteImg.spriteName = imgCode;
            AllNote_Long[index].eType = noteType;
            AllNote_Long[index].PosType = posNote;
            AllNote_Long[index].eAttType = atkType;
            // Size 2 counts as two units in the capacity sums and adds 2 to the lane slot total
            // below.
            AllNote_Long[index].NoteSize = 2;
            AllNote_Long[index].OutLineImg.spriteName = GetOutLineTexture(noteType, atkType);
            AllNote_Long[index].GageBarImg.spriteName = GetGageTexture(noteType, atkType);

            switch (posNote)
            {
            case NewNote.POSITION.LEFT:
                tempStartPos = Start_Pos_Left;

                Left_Index.Add(Left_Size);
                // Adding 2 keeps later index entries two slots further on. This matches the extra
                // +1 given to a queued note that follows a casting note.
                Left_Size += 2;

                Reservation_Left_Note.Add(AllNote_Long[index]);//2개 앞에꺼 갖고잇

                if (Reservation_Left_Note.Count - 2 > -1)
                    AllNote_Long[index].PreNote = Reservation_Left_Note[Reservation_Left_Note.Count - 2];

                if (AllNote_Long[index].PreNote != null)
                    AllNote_Long[index].IndexNum = AllNote_Long[index].PreNote.IndexNum + 1;
                else
                    AllNote_Long[index].IndexNum = Left_Note.Count + Reservation_Left_Note.Count - 1;

                if (AllNote_Long[index].PreNote != null)
                    if (AllNote_Long[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_0) ||
                        AllNote_Long[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                    {
                        AllNote_Long[index].IndexNum += 1;
                    }

                // No RealIndex is set for casting notes here. Update assigns it once the note is
                // live, and NoteOnRelease removes the note at that value.
                InvokeReservation_Left.Add(0);
                break;
            // Center and right cases repeat the left casting steps on their own lists.
            case NewNote.POSITION.CENTER:
                tempStartPos = Start_Pos_Center;

                Center_Index.Add(Center_Size);
                Center_Size += 2;

                Reservation_Center_Note.Add(AllNote_Long[index]);

                if (Reservation_Center_Note.Count - 2 > -1)
                    AllNote_Long[index].PreNote = Reservation_Center_Note[Reservation_Center_Note.Count - 2];

                if (AllNote_Long[index].PreNote != null)
                    AllNote_Long[index].IndexNum = AllNote_Long[index].PreNote.IndexNum + 1;
                else
                    AllNote_Long[index].IndexNum = Center_Note.Count + Reservation_Center_Note.Count - 1;

                if (AllNote_Long[index].PreNote != null)
                    if (AllNote_Long[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_0) ||
                        AllNote_Long[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                    {
                        AllNote_Long[index].IndexNum += 1;
                    }

                InvokeReservation_Center.Add(0);
                break;
            case NewNote.POSITION.RIGHT:
                tempStartPos = Start_Pos_Right;

                Right_Index.Add(Right_Size);
                Right_Size += 2;

                Reservation_Right_Note.Add(AllNote_Long[index]);

                if (Reservation_Right_Note.Count - 2 > -1)
                    AllNote_Long[index].PreNote = Reservation_Right_Note[Reservation_Right_Note.Count - 2];

                if (AllNote_Long[index].PreNote != null)
                    AllNote_Long[index].IndexNum = AllNote_Long[index].PreNote.IndexNum + 1;
                else
                    AllNote_Long[index].IndexNum = Right_Note.Count + Reservation_Right_Note.Count - 1;

                if (AllNote_Long[index].PreNote != null)
                    if (AllNote_Long[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_0) ||
                        AllNote_Long[index].PreNote.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                    {
                        AllNote_Long[index].IndexNum += 1;
                    }

                InvokeReservation_Right.Add(0);
                break;
            }

            AllNote_Long[index].Init();

            DefineClass.ParentChildObj(tempStartPos.gameObject, AllNote_Long[index].gameObject);
            break;
        }
    }

    /// <summary>
    /// Press handler for normal-pool notes, bound by name when the pool is built. It acts only on a
    /// note that is in use and not dropping. A tap advances through its hit steps and clears at
    /// TapMaxCount. Normal and skill notes clear at once, fire the lane character's attack or
    /// skill, and remove either the single note or its whole group.
    /// </summary>
    public void NoteClick(NewNote note)
    {
        if (!note.isDown && note.isUse)
        {
            switch (note.eType)
            {
            case NewNote.NOTETYPE.TAP:
                switch (note.PosType)
                {
                case NewNote.POSITION.LEFT:
                    // Because the checks are chained, counts 1 and 2 only change the outline
                    // sprite. The clear branch is reached at a later count that equals
                    // TapMaxCount.
                    note.TapStateCount++;
                    if (note.TapStateCount == 1)
                        note.OutLineImg.spriteName = note.NoteImgstr + "01";
                    else if (note.TapStateCount == 2)
                        note.OutLineImg.spriteName = note.NoteImgstr + "02";
                    else if (note.TapStateCount == note.TapMaxCount)
                    {
                        note.isMake = false;
                        note.isUse = false;
                        note.TapStateCount = 0;
                        // Returned to NoteDummy and hidden. Once isMake is false, GetIndex can
                        // hand the note out again.
                        DefineClass.ParentChildObj(note.ParentTrans.gameObject, note.gameObject);
                        note.gameObject.SetActive(false);
                        // A tap counts as one unit, matching Left_Size++ in Note_Down.
                        Left_Size -= 1;

                        // Index entries above the cleared note move down by its size, so the
                        // remaining targets close the gap. Update then reapplies any live note
                        // whose entry changed.
                        for (int i = 0; i < Left_Index.Count; i++)
                        {
                            if (Left_Index[i] > note.RealIndex)
                                Left_Index[i] -= 1;
                        }

                        // Both lists lose the entry at the same position, which keeps them in
                        // step.
                        Left_Note.RemoveAt(note.RealIndex);
                        Left_Index.RemoveAt(note.RealIndex);
                        // One token for the freed unit, so a queued note gets a chance to enter.
                        InvokeReservation_Left.Add(0);
                    }

                    break;
                case NewNote.POSITION.CENTER:
                    note.TapStateCount++;
                    if (note.TapStateCount == 1)
                        note.OutLineImg.spriteName = note.NoteImgstr + "01";
                    else if (note.TapStateCount == 2)
                        note.OutLineImg.spriteName = note.NoteImgstr + "02";
                    else if (note.TapStateCount == note.TapMaxCount)
                    {
                        note.isMake = false;
                        note.isUse = false;
                        note.TapStateCount = 0;
                        DefineClass.ParentChildObj(note.ParentTrans.gameObject, note.gameObject);
                        note.gameObject.SetActive(false);
                        Center_Size -= 1;

                        for (int i = 0; i < Center_Index.Count; i++)
                        {
                            if (Center_Index[i] > note.RealIndex)
                                Center_Index[i] -= 1;
                        }

                        Center_Note.RemoveAt(note.RealIndex);
                        Center_Index.RemoveAt(note.RealIndex);
                        InvokeReservation_Center.Add(0);
                    }

                    break;
                case NewNote.POSITION.RIGHT:
                    note.TapStateCount++;
                    if (note.TapStateCount == 1)
                        note.OutLineImg.spriteName = note.NoteImgstr + "01";
                    else if (note.TapStateCount == 2)
                        note.OutLineImg.spriteName = note.NoteImgstr + "02";
                    else if (note.TapStateCount == note.TapMaxCount)
                    {
                        note.isMake = false;
                        note.isUse = false;
                        note.TapStateCount = 0;
                        DefineClass.ParentChildObj(note.ParentTrans.gameObject, note.gameObject);
                        note.gameObject.SetActive(false);
                        Right_Size -= 1;

                        for (int i = 0; i < Right_Index.Count; i++)
                        {
                            if (Right_Index[i] > note.RealIndex)
                                Right_Index[i] -= 1;
                        }

                        Right_Note.RemoveAt(note.RealIndex);
                        Right_Index.RemoveAt(note.RealIndex);
                        InvokeReservation_Right.Add(0);
                    }

                    break;
                }

                break;

            case NewNote.NOTETYPE.NORMAL:
            case NewNote.NOTETYPE.SKILL_0:
            case NewNote.NOTETYPE.SKILL_1:
                // The note is released and parked before the lane lists change. For groups,
                // RemoveList below also resets and parks each member it removes.
                note.isMake = false;
                note.isUse = false;
                DefineClass.ParentChildObj(note.ParentTrans.gameObject, note.gameObject);
                note.gameObject.SetActive(false);
                switch (note.PosType)
                {
                case NewNote.POSITION.LEFT:

                    // One token per cleared member. Example: tapping any note of a left triple
                    // adds three tokens, calls shortCharAttack with CharLocation_0 and 3, lowers
                    // Left_Size by 3, and lets RemoveList take out the three members.
                    for (int i = 0; i < note.GroupCont; i++)
                        InvokeReservation_Left.Add(0);

                    if (note.GroupCont.Equals(1))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            // Throughout this class, the left lane maps to CharLocation_0, the
                            // center lane to CharLocation_1 and the right lane to CharLocation_2.
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_0, note.GroupCont);
                        }
                        else if (note.eType.Equals(NewNote.NOTETYPE.SKILL_0))
                        {
                            // A skill note fires its skill by slot number and then calls the scene
                            // manager's setter for that lane and slot.
                            gameMgr.battleMgr.UseSkill(Constants.CharLocation_0, 0);
                            gameMgr.L_SkillSet_0();
                        }
                        else if (note.eType.Equals(NewNote.NOTETYPE.SKILL_1))
                        {
                            gameMgr.battleMgr.UseSkill(Constants.CharLocation_0, 1);
                            gameMgr.L_SkillSet_1();
                        }
                        Left_Size -= 1;

                        for (int i = 0; i < Left_Index.Count; i++)
                        {
                            if (Left_Index[i] > note.RealIndex)
                                Left_Index[i] -= 1;
                        }

                        Left_Note.RemoveAt(note.RealIndex);
                        Left_Index.RemoveAt(note.RealIndex);
                    }
                    else if (note.GroupCont.Equals(2))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_0, note.GroupCont);
                        }
                        // Only NORMAL notes form groups, so the pair and triple branches make only
                        // the attack call.
                        Left_Size -= 2;

                        for (int i = 0; i < Left_Index.Count; i++)
                        {
                            if (Left_Index[i] > note.RealIndex)
                                Left_Index[i] -= 2;
                        }

                        // Removes the group by id rather than by position. Removal starts at the
                        // first live note carrying that id.
                        RemoveList(ref Left_Note, ref Left_Index, note.Group);
                    }
                    else if (note.GroupCont.Equals(3))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_0, note.GroupCont);
                        }
                        Left_Size -= 3;

                        for (int i = 0; i < Left_Index.Count; i++)
                        {
                            if (Left_Index[i] > note.RealIndex)
                                Left_Index[i] -= 3;
                        }

                        RemoveList(ref Left_Note, ref Left_Index, note.Group);
                    }

                    break;

                // Same handling as the left lane, with the right-lane lists and CharLocation_2.
                case NewNote.POSITION.RIGHT:

                    for (int i = 0; i < note.GroupCont; i++)
                        InvokeReservation_Right.Add(0);

                    if (note.GroupCont.Equals(1))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_2, note.GroupCont);
                        }
                        else if (note.eType.Equals(NewNote.NOTETYPE.SKILL_0))
                        {
                            gameMgr.battleMgr.UseSkill(Constants.CharLocation_2, 0);
                            gameMgr.R_SkillSet_0();
                        }
                        else if (note.eType.Equals(NewNote.NOTETYPE.SKILL_1))
                        {
                            gameMgr.battleMgr.UseSkill(Constants.CharLocation_2, 1);
                            gameMgr.R_SkillSet_1();
                        }
                        Right_Size -= 1;

                        for (int i = 0; i < Right_Index.Count; i++)
                        {
                            if (Right_Index[i] > note.RealIndex)
                                Right_Index[i] -= 1;
                        }

                        Right_Note.RemoveAt(note.RealIndex);
                        Right_Index.RemoveAt(note.RealIndex);
                    }
                    else if (note.GroupCont.Equals(2))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_2, note.GroupCont);
                        }
                        Right_Size -= 2;

                        for (int i = 0; i < Right_Index.Count; i++)
                        {
                            if (Right_Index[i] > note.RealIndex)
                                Right_Index[i] -= 2;
                        }

                        RemoveList(ref Right_Note, ref Right_Index, note.Group);
                    }
                    else if (note.GroupCont.Equals(3))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_2, note.GroupCont);
                        }
                        Right_Size -= 3;

                        for (int i = 0; i < Right_Index.Count; i++)
                        {
                            if (Right_Index[i] > note.RealIndex)
                                Right_Index[i] -= 3;
                        }

                        RemoveList(ref Right_Note, ref Right_Index, note.Group);
                    }

                    break;

                // Same handling as the left lane, with the center-lane lists and CharLocation_1.
                case NewNote.POSITION.CENTER:

                    for (int i = 0; i < note.GroupCont; i++)
                        InvokeReservation_Center.Add(0);

                    if (note.GroupCont.Equals(1))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_1, note.GroupCont);
                        }
                        else if (note.eType.Equals(NewNote.NOTETYPE.SKILL_0))
                        {
                            gameMgr.battleMgr.UseSkill(Constants.CharLocation_1, 0);
                            gameMgr.C_SkillSet_0();
                        }
                        else if (note.eType.Equals(NewNote.NOTETYPE.SKILL_1))
                        {
                            gameMgr.battleMgr.UseSkill(Constants.CharLocation_1, 1);
                            gameMgr.C_SkillSet_1();
                        }
                        Center_Size -= 1;

                        for (int i = 0; i < Center_Index.Count; i++)
                        {
                            if (Center_Index[i] > note.RealIndex)
                                Center_Index[i] -= 1;
                        }

                        Center_Note.RemoveAt(note.RealIndex);
                        Center_Index.RemoveAt(note.RealIndex);
                    }
                    else if (note.GroupCont.Equals(2))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_1, note.GroupCont);
                        }                        
                        Center_Size -= 2;

                        for (int i = 0; i < Center_Index.Count; i++)
                        {
                            if (Center_Index[i] > note.RealIndex)
                                Center_Index[i] -= 2;
                        }

                        RemoveList(ref Center_Note, ref Center_Index, note.Group);
                    }
                    else if (note.GroupCont.Equals(3))
                    {
                        if (note.eType.Equals(NewNote.NOTETYPE.NORMAL))
                        {
                            gameMgr.battleMgr.shortCharAttack(Constants.CharLocation_1, note.GroupCont);
                        }
                        Center_Size -= 3;

                        for (int i = 0; i < Center_Index.Count; i++)
                        {
                            if (Center_Index[i] > note.RealIndex)
                                Center_Index[i] -= 3;
                        }

                        RemoveList(ref Center_Note, ref Center_Index, note.Group);
                    }

                    break;
                }

                break;
            }
        }
    }

    /// <summary>
    /// Press handler for casting notes; it marks the note as touched. This class only writes
    /// isTouch and never reads it. A note whose IndexNum is 4 keeps its current isTouch.
    /// </summary>
    public void NoteOnPress(NewNote note)
    {
        if (note.IndexNum == 4)
            return;

        note.isTouch = true;
    }

    /// <summary>
    /// Release handler for casting notes. A release always ends the touch. Only when isEndCasting
    /// is true does it go further: it fires the lane's skill by casting slot, removes the note from
    /// the live and index lists, resets it, returns it to the pool and adds two tokens. A release
    /// before that changes nothing else.
    /// </summary>
    public void NoteOnRelease(NewNote note)
    {
        note.isTouch = false;

        // This class only ever sets isEndCasting to false, below.
        if (note.isEndCasting)
        {
            switch (note.PosType)
            {
            case NewNote.POSITION.LEFT:
                if (note.eType.Equals(NewNote.NOTETYPE.CASTING_0))
                {
                    gameMgr.battleMgr.UseSkill(Constants.CharLocation_0, 0);
                    gameMgr.L_SkillSet_0();
                }
                else if (note.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                {
                    gameMgr.battleMgr.UseSkill(Constants.CharLocation_0, 1);
                    gameMgr.L_SkillSet_1();
                }

                // Later index entries shift down by the casting note's two units, mirroring the +=
                // 2 in Note_Down.
                Left_Size -= 2;
                for (int i = 0; i < Left_Index.Count; i++)
                {
                    if (Left_Index[i] > note.RealIndex)
                        Left_Index[i] -= 2;
                }
                // RealIndex here is the live-list position that Update last wrote.
                Left_Note.RemoveAt(note.RealIndex);
                Left_Index.RemoveAt(note.RealIndex);
                break;
            case NewNote.POSITION.RIGHT:
                if (note.eType.Equals(NewNote.NOTETYPE.CASTING_0))
                {
                    gameMgr.battleMgr.UseSkill(Constants.CharLocation_2, 0);
                    gameMgr.R_SkillSet_0();
                }
                else if (note.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                {
                    gameMgr.battleMgr.UseSkill(Constants.CharLocation_2, 1);
                    gameMgr.R_SkillSet_1();
                }

                Right_Size -= 2;

                for (int i = 0; i < Right_Index.Count; i++)
                {
                    if (Right_Index[i] > note.RealIndex)
                        Right_Index[i] -= 2;
                }

                Right_Note.RemoveAt(note.RealIndex);
                Right_Index.RemoveAt(note.RealIndex);
                break;
            case NewNote.POSITION.CENTER:
                if (note.eType.Equals(NewNote.NOTETYPE.CASTING_0))
                {
                    gameMgr.battleMgr.UseSkill(Constants.CharLocation_1, 0);
                    gameMgr.C_SkillSet_0();
                }
                else if (note.eType.Equals(NewNote.NOTETYPE.CASTING_1))
                {
                    gameMgr.battleMgr.UseSkill(Constants.CharLocation_1, 1);
                    gameMgr.C_SkillSet_1();
                }

                Center_Size -= 2;
                for (int i = 0; i < Center_Index.Count; i++)
                {
                    if (Center_Index[i] > note.RealIndex)
                        Center_Index[i] -= 2;
                }
                Center_Note.RemoveAt(note.RealIndex);
                Center_Index.RemoveAt(note.RealIndex);
                break;
            }

            // Resets the flags, link, index and gauge, and puts the note back at its local origin,
            // so a later Note_Down starts from these values.
            note.isEndCasting = false;
            note.isUse = false;
            note.isMake = false;
            note.isTouch = false;
            note.PreNote = null;
            note.IndexNum = 0;
            note.GageBar.value = 0;

            note.transform.localPosition = Vector3.zero;
            DefineClass.ParentChildObj(note.ParentTrans.gameObject, note.gameObject);
            note.gameObject.SetActive(false);

            // Two tokens, one for each freed unit.
            switch (note.PosType)
            {
            case NewNote.POSITION.CENTER:
                for (int i = 0; i < 2; i++)
                    InvokeReservation_Center.Add(0);
                break;
            case NewNote.POSITION.LEFT:
                for (int i = 0; i < 2; i++)
                    InvokeReservation_Left.Add(0);
                break;
            case NewNote.POSITION.RIGHT:
                for (int i = 0; i < 2; i++)
                    InvokeReservation_Right.Add(0);
                break;
            }
        }
    }

    /// <summary>
    /// Removes one group from a lane's live list and its paired index list. It finds the first note
    /// whose Group equals GroupNum, takes that note's GroupCont as the count, and removes that many
    /// consecutive entries from that position. Example: [A, B g5 c3, C g5, D g5, E] with GroupNum 5
    /// gives remove 1 and cnt 3, so B, C and D go and E moves to position 1. If the id is not
    /// found, nothing changes.
    /// </summary>
    void RemoveList(ref List<NewNote> list, ref List<int> index_list, int GroupNum)
    {
        int remove = -1;
        int cnt = 0;
        bool IsHave = false;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Group.Equals(GroupNum))
            {
                // Only the first match is used. The count comes from that note's GroupCont, not
                // from counting the notes that carry the id.
                remove = i;
                cnt = list[i].GroupCont;
                IsHave = true;
                break;
            }
        }

        if (!IsHave)
            return;

        // Each RemoveAt at the same position pulls the next entry into it, so repeating at remove
        // walks through consecutive members without checking their ids. The loop stops early if
        // the list empties.
        for (int i = 0; i < cnt; i++)
        {
            if (list.Count == 0 || remove == -1)
                break;

            // Full reset, including GroupCont back to 1 and Group to -1, so the pooled note starts
            // ungrouped when reused.
            list[remove].isMake = false;
            list[remove].isDown = false;
            list[remove].isUse = false;
            list[remove].isGroupReady = false;
            list[remove].Group = -1;
            list[remove].GroupCont = 1;
            list[remove].PreNote = null;
            list[remove].GroupImg.enabled = false;
            list[remove].IndexNum = 0;
            list[remove].transform.localPosition = Vector3.zero;
            // Parked under its ParentTrans and hidden, the same return path that taps and casting
            // releases use.
            DefineClass.ParentChildObj(list[remove].ParentTrans.gameObject, list[remove].gameObject);
            list[remove].gameObject.SetActive(false);

            //List에 그룹 정보
            index_list.RemoveAt(remove);
            list.RemoveAt(remove);
        }
    }
}
