/*
 * Shows and hides a character's status-effect icons in an NGUI grid. Awake finds one icon per
 * condition by child name under the _conditionReady holder and deactivates them all. CharCondiAdd
 * moves the matching icon into the grid panel and turns it on. CharCondiEnd moves it back under
 * the holder and turns it off. Both call UIGrid.Reposition afterwards so the grid lays out the
 * icons it now holds. Awake must run first, since the other methods use the icon references it
 * sets.
 */
using UnityEngine;

public class conditionMgr : MonoBehaviour
{
    /// <summary>
    /// Parent that active icons are moved under; it must carry a UIGrid component.
    /// </summary>
    public GameObject _GridPan;
    UIGrid _Grid;

    /// <summary>
    /// Set in Awake to the Transforms from GetComponentsInChildren on the blood icon, which
    /// includes the icon's own Transform.
    /// </summary>
    public Transform[] bloodCnt;
    public Transform[] posionCnt;
    /// <summary>
    /// Holds every icon while its condition is inactive; Awake looks for children named c_blood,
    /// c_posion, c_fear, c_stun, c_burn, c_freez and c_electric.
    /// </summary>
    public GameObject _conditionReady;

    GameObject c_blood;
    GameObject c_stun;
    GameObject c_fear;
    GameObject c_burn;
    GameObject c_freez;
    GameObject c_posion;
    GameObject c_electric;

    GameObject c_blood_grid;
    GameObject c_posion_grid;
    public CHARCONDITION CharCondistate = CHARCONDITION.BLOOD;
    /// <summary>
    /// Callers pass these values as ints; BLOOD is 0 and the rest follow in order, so ELECTRIC is
    /// 6.
    /// </summary>
    public enum CHARCONDITION
    {
        BLOOD = 0,
        POSION,        
        FREEZ,
        BURN,
        STUN,
        FEAR,
        ELECTRIC
    }

    void Awake()
    {
        _Grid = _GridPan.GetComponent<UIGrid>();

        c_blood = DefineClass.FindChildOfName(_conditionReady.transform, "c_blood").gameObject;
        c_posion = DefineClass.FindChildOfName(_conditionReady.transform, "c_posion").gameObject;
        // These arrays are read while the icons are still active, before the SetActive(false)
        // calls below.
        bloodCnt = c_blood.GetComponentsInChildren<Transform>();
        posionCnt = c_posion.GetComponentsInChildren<Transform>();

        c_fear = DefineClass.FindChildOfName(_conditionReady.transform, "c_fear").gameObject;
        c_stun = DefineClass.FindChildOfName(_conditionReady.transform, "c_stun").gameObject;

        c_burn = DefineClass.FindChildOfName(_conditionReady.transform, "c_burn").gameObject;
        c_freez = DefineClass.FindChildOfName(_conditionReady.transform, "c_freez").gameObject;
        c_electric = DefineClass.FindChildOfName(_conditionReady.transform, "c_electric").gameObject;

        // Every icon starts hidden, so a condition only appears after CharCondiAdd.
        c_blood.SetActive(false);
        c_stun.SetActive(false);
        c_fear.SetActive(false);
        c_burn.SetActive(false);
        c_freez.SetActive(false);
        c_posion.SetActive(false);
        c_electric.SetActive(false);

    }

    public void CondiCnt(int type, int Cnt)
    {
        switch(type)
        {
        }
    }

    /// <summary>
    /// For example, passing 1 (POSION) reparents c_posion under _GridPan, zeroes its local position
    /// and shows it; calling again with 1 repeats the same steps.
    /// </summary>
    public void CharCondiAdd(int condtionType)
    {
        switch (condtionType)
        {
            // Each case sets the parent first and then resets localPosition, so the icon starts at
            // the panel origin until the grid places it.
            case (int)CHARCONDITION.BLOOD:                
                c_blood.transform.SetParent(_GridPan.transform);
                c_blood.transform.localPosition = Vector3.zero;
                c_blood.SetActive(true);
                break;
            case (int)CHARCONDITION.POSION:                
                c_posion.transform.SetParent(_GridPan.transform);
                c_posion.transform.localPosition = Vector3.zero;
                c_posion.SetActive(true);
                break;
            case (int)CHARCONDITION.FREEZ:
                c_freez.transform.SetParent(_GridPan.transform);
                c_freez.transform.localPosition = Vector3.zero;
                c_freez.SetActive(true);
                break;
            case (int)CHARCONDITION.BURN:
                c_burn.transform.SetParent(_GridPan.transform);
                c_burn.transform.localPosition = Vector3.zero;
                c_burn.SetActive(true);
                break;
            case (int)CHARCONDITION.STUN:
                c_stun.transform.SetParent(_GridPan.transform);
                c_stun.transform.localPosition = Vector3.zero;
                c_stun.SetActive(true);
                break;
            case (int)CHARCONDITION.FEAR:
                c_fear.transform.SetParent(_GridPan.transform);
                c_fear.transform.localPosition = Vector3.zero;
                c_fear.SetActive(true);
                break;
            case (int)CHARCONDITION.ELECTRIC:
                c_electric.transform.SetParent(_GridPan.transform);
                c_electric.transform.localPosition = Vector3.zero;
                c_electric.SetActive(true);
                break;
        }
        // Runs even when the type matches no case, so an unknown int just re-lays out the grid.
        _Grid.Reposition();
    }

    /// <summary>
    /// Reverses CharCondiAdd for one condition; the icon returns to the holder at its origin and is
    /// hidden.
    /// </summary>
    public void CharCondiEnd(int condtionType)
    {
        switch (condtionType)
        {
            case (int)CHARCONDITION.BLOOD:
                c_blood.transform.SetParent(_conditionReady.transform);
                c_blood.transform.localPosition = Vector3.zero;
                c_blood.SetActive(false);
                break;
            case (int)CHARCONDITION.POSION:
                c_posion.transform.SetParent(_conditionReady.transform);
                c_posion.transform.localPosition = Vector3.zero;
                c_posion.SetActive(false);
                break;
            case (int)CHARCONDITION.FREEZ:
                c_freez.transform.SetParent(_conditionReady.transform);
                c_freez.transform.localPosition = Vector3.zero;
                c_freez.SetActive(false);
                break;
            case (int)CHARCONDITION.BURN:
                c_burn.transform.SetParent(_conditionReady.transform);
                c_burn.transform.localPosition = Vector3.zero;
                c_burn.SetActive(false);
                break;
            case (int)CHARCONDITION.STUN:
                c_stun.transform.SetParent(_conditionReady.transform);
                c_stun.transform.localPosition = Vector3.zero;
                c_stun.SetActive(false);
                break;
            case (int)CHARCONDITION.FEAR:
                c_fear.transform.SetParent(_conditionReady.transform);
                c_fear.transform.localPosition = Vector3.zero;
                c_fear.SetActive(false);
                break;
            case (int)CHARCONDITION.ELECTRIC:
                c_electric.transform.SetParent(_conditionReady.transform);
                c_electric.transform.localPosition = Vector3.zero;
                c_electric.SetActive(false);
                break;
        }
        // The grid is laid out again after the icon has left it, so the remaining icons are
        // repositioned.
        _Grid.Reposition();
    }
}
