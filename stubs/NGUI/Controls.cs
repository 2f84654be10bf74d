// Stands in for NGUI's controls and layout (UIInput, UIToggle, UIProgressBar, UIButton, UIEventTrigger, UICamera, UIGrid, UIScrollView, UIDragScrollView, UICenterOnChild, NGUITools).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A text box; a new value shows on its label and runs onChange.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            EventDelegate.Execute(onChange);
        }
    }
}

/// <summary>
/// A check box, or a radio button when group is not 0: turning one on turns off the others of its group.
/// startsActive is the inspector's value; a toggle that starts on runs onChange in Start. A tap (OnClick) turns
/// it on (a check box: flips it).
/// </summary>
public class UIToggle : MonoBehaviour
{
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;
    bool started;

    public bool value
    {
        get { return started ? mValue : startsActive; }
        set
        {
            if (!started) { startsActive = value; return; }
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                    if (other != this && other.group == group) other.value = false;
            EventDelegate.Execute(onChange);
        }
    }

    void Start()
    {
        started = true;
        mValue = startsActive;
        if (mValue) EventDelegate.Execute(onChange);
    }

    void OnClick() { value = group != 0 || !value; }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIButton : MonoBehaviour
{
    string mNormalSprite;

    /// <summary>The sprite shown when not pressed; the button's own sprite shows it at once.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}

/// <summary>Runs its lists on the OnClick and OnPress messages that a touch on the object sends.</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnClick() { EventDelegate.Execute(onClick); }
    void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
}

/// <summary>The UI camera. lastHit is what the last touch hit.
/// Press/Release/Tap are a finger at a world point (x, y): the object whose active, enabled 2D box collider holds the
/// point gets OnPress(true), then on release OnPress(false) and OnClick, as NGUI sends them.</summary>
public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;
    GameObject touched;

    public static RaycastHit lastHit { get; set; }

    public void Press(float x, float y)
    {
        touched = null;
        foreach (GameObject go in Player.AllObjects)
        {
            BoxCollider2D box = go ? go.components.OfType<BoxCollider2D>().FirstOrDefault() : null;
            if (box == null || !box.enabled || !go.activeInHierarchy) continue;
            Vector3 s = go.transform.lossyScale, c = go.transform.position + Vector3.Scale(s, box.offset);
            if (System.Math.Abs(x - c.x) * 2 <= box.size.x * s.x && System.Math.Abs(y - c.y) * 2 <= box.size.y * s.y) touched = go;
        }
        if (touched != null) touched.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
    }

    public void Release()
    {
        if (touched != null) touched.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (touched != null) touched.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        touched = null;
    }

    public void Tap(float x, float y)
    {
        Press(x, y);
        Release();
    }
}

/// <summary>Lays out its active children in order, cellWidth apart along a row (maxPerLine per row, 0 = one row).</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public void AddChild(Transform t)
    {
        t.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, list[i].localPosition.z);
        }
    }
}

/// <summary>A scrolled area; ResetPosition scrolls back to where it started.</summary>
public class UIScrollView : MonoBehaviour
{
    Vector3 start;

    void Awake() { start = transform.localPosition; }

    public void ResetPosition()
    {
        transform.localPosition = start;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = Vector2.zero;
    }
}

public class UIDragScrollView : MonoBehaviour { }

/// <summary>Centres a page of a scrolled list and reports it through onCenter.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public void CenterOn(Transform target)
    {
        if (onCenter != null && target != null) onCenter(target.gameObject);
    }
}

public static class NGUITools
{
    /// <summary>A copy of the prefab under parent, placed at its origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }
}
