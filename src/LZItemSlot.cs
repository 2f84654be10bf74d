/*
 * Runs pick-up and place slots on UICamera press and drop callbacks. The item on the cursor lives
 * in the static mDraggedItem, shared by every slot, and each slot keeps its own mItem. Calculate
 * is the single state step: it picks up, places or swaps between the two, then updates LZCursor.
 */
using UnityEngine;

public class LZItemSlot : MonoBehaviour
{
    private UISprite icon;
    private LZItemData mItem;
    private static LZItemData mDraggedItem;
    LZItemData _tempmItem;
    static LZItemData _tempmDraggedItem;

    public void SetSlot(LZItemData itemData = null)
    {
        mItem = itemData;

        if (icon == null)
        {
            // The icon is the UISprite on the first child, found once and cached.
            icon = transform.GetChild(0).GetComponent<UISprite>();
        }

        if (itemData == null)
        {
            icon.enabled = false;
        }
        else
        {
            icon.enabled = true;
            icon.spriteName = mItem.spriteName;
        }
    }

    public void OnClick()
    {
    }

    Collider presscol;
    Collider col;

    private void OnPress(bool isDown)
    {
        if (isDown == true)
        {
            presscol = UICamera.lastHit.collider;
            Calculate();
        }

        if (isDown == false)
        {
            col = UICamera.lastHit.collider;

            // A release runs Calculate again only over nothing, over a non-slot, or over an object
            // named like the pressed one. Releasing over another slot leaves the work to that
            // slot's OnDrop.
            if (col == null || col.GetComponent<LZItemSlot>() == null || presscol.name == col.name)
            {
                Calculate();
            }
            else
            {
                return;
            }
        }
    }

    void OnDrop(GameObject go)
    {
        Collider abc = UICamera.lastHit.collider;

        Calculate();
    }

    /// <summary>
    /// Holding A over an empty slot places A. Holding A over a slot with B swaps them, leaving A in
    /// the slot and B on the cursor. An empty hand over a full slot picks its item up, and with
    /// both empty nothing happens.
    /// </summary>
    void Calculate()
    {
        if (mDraggedItem != null)
        {
            if (mItem == null)
            {
                mItem = mDraggedItem;
                mDraggedItem = null;
                SetSlot(mItem);
                UpdateCursor();
            }
            else
            {
                LZItemData temp = mDraggedItem;
                mDraggedItem = mItem;
                mItem = temp;
                SetSlot(mItem);
                UpdateCursor();
            }
        }
        else if (mItem != null)
        {
            mDraggedItem = mItem;
            mItem = null;
            SetSlot(null);
            UpdateCursor();
        }
    }

    void UpdateCursor()
    {
        if (mDraggedItem != null)
        {
            LZCursor.Set(mDraggedItem.spriteName);
        }
        else
        {
            LZCursor.Clear();
        }
    }
}
