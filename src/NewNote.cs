/*
 * Unity component for a note that drops into a resting slot and, for casting notes, charges a hold
 * gauge. While isDown is set, Update moves the note down by noteDownSpeed local units each frame
 * until it reaches the height for IndexNum. It then snaps to that height, clears isDown, sets
 * isGroupReady and turns the collider on 0.125 s later through BoxOnDelay. Init must run before
 * the first fall, because Update moves the note through the cached transform T.
 */
using UnityEngine;

public class NewNote : MonoBehaviour
{
    public enum NOTETYPE
    {
        NORMAL,
        SKILL_0,
        SKILL_1,
        CASTING_0,
        CASTING_1,
        TAP,

        NONE
    }

    public enum ATTACKTYPE
    {
        ATK,
        DEF,
        SUP,
        NONE
    }

    public enum POSITION
    {
        LEFT,
        CENTER,
        RIGHT,
    }

    private NewNotManager noteMgr = null;

    public NOTETYPE eType = NOTETYPE.NONE;
    public ATTACKTYPE eAttType = ATTACKTYPE.NONE;
    public POSITION PosType;

    public int NoteSize = 1;
    public int IndexNum = -1;
    public int RealIndex = -1;

    public int GroupCont = 1;
    public int Group = -1;

    public UIProgressBar GageBar = null;
    public UISprite GageBarImg = null;
    public UISprite NoteImg = null;
    public UISprite OutLineImg = null;
    public UISprite GroupImg = null;

    public BoxCollider2D NoteCollider = null;
    public Transform ParentTrans = null;
    public NewNote PreNote = null;

    public string NoteImgstr;

    public bool isGroupReady = false;
    public bool isTouch = false;
    public bool isEndCasting = false;

    public int TapStateCount = 0;
    public int TapMaxCount = 3;

    public bool isUse = false;
    public bool isMake = false;
    public bool isDown = false;

    /// <summary>
    /// This is the resting y for IndexNum 0, and each index adds 133 units, so IndexNum 2 rests at
    /// -711 + 266 = -445.
    /// </summary>
    private float startPos = -711f;

    private int TimeLate = 0;
    private float noteDownSpeed = 17.0f;

    Transform T;

    public void Init()
    {
        T = this.transform;
    }

    public void Update()
    {
        if(eType.Equals(NOTETYPE.CASTING_0) ||
           eType.Equals(NOTETYPE.CASTING_1))
        {
            if(isDown == true)
            {
                TimeLate++;
                if(TimeLate % 1 == 0)
                {
                    T.localPosition -= new Vector3(0, noteDownSpeed, 0);
                    if (T.localPosition.y <= startPos + (IndexNum * 133))
                    {
                        T.localPosition = new Vector3(0, startPos + (IndexNum * 133), 0);
                        isDown = false;
                        isGroupReady = true;
                        // Invoke calls the method by its string name, so renaming BoxOnDelay
                        // silently stops the collider from turning back on.
                        Invoke("BoxOnDelay", 0.125f);
                    }
                }
            }

            // The gauge grows by the elapsed seconds. Holding from empty reaches 0.98 after about
            // 0.98 s, which sets isEndCasting, forces the value to 1 and clears isTouch.
            if(isTouch == true)
            {
                GageBar.value += Time.deltaTime;
                if(GageBar.value >= 0.98f)
                {
                    isEndCasting = true;
                    GageBar.value = 1.0f;

                    isTouch = false;
                }
            }
            else
            {
                // Letting go before the threshold resets the gauge and isEndCasting. A finished
                // gauge stays at 1, so it keeps its finished state after release.
                if(GageBar.value <= 0.98f)
                {
                    isEndCasting = false;
                    GageBar.value = 0;
                }
            }
        }
        else
        {
            // Non-casting notes fall and settle in the same way, but they have no gauge.
            if (isDown == true)
            {
                TimeLate++;
                if (TimeLate % 1 == 0)
                {
                    T.localPosition -= new Vector3(0.0f, noteDownSpeed, 0);
                    if (T.localPosition.y <= startPos + (IndexNum * 133.0f))
                    {
                        T.localPosition = new Vector3(0, startPos + (IndexNum * 133.0f), 0);
                        isDown = false;
                        isGroupReady = true;
                        Invoke("BoxOnDelay", 0.125f);
                    }
                }
            }
        }
    }

    void BoxOnDelay()
    {
        NoteCollider.enabled = true;
    }
}
