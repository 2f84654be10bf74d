/*
 * Fills the shared inventory grid with the player's material items. Init switches the tab
 * highlight to the third tab, hides the count label and sort button, and starts a coroutine. The
 * coroutine first clears the grid, waits a frame, then creates one slot per item with a positive
 * count. Summon packs are wired to the manager's pack opener and every other slot to the button
 * component's click handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Inventory_Material : MonoBehaviour  {

    Inventory_Manager _inventoryMgr;

    public void Init(Inventory_Manager _mgr)
    {
        _inventoryMgr = _mgr;
        // Reads the items straight from BeginsData, so the data must already be loaded by the
        // manager.
        StartCoroutine(Arrangement_Item_Material(BeginsData.Instance._inventorData._item));
        _inventoryMgr.top1.spriteName = "tep_off";
        _inventoryMgr.top2.spriteName = "tep_off";
        _inventoryMgr.top3.spriteName = "tep_on";
        _inventoryMgr.count_label.gameObject.SetActive(false);
        _inventoryMgr.list_but.gameObject.SetActive(false);
    }

    public IEnumerator Arrangement_Item_Material(List<Inventory_class.item> my_item)
    {
        // Waiting here lets the deferred Destroy calls finish before new slots are added to the
        // same grid.
        yield return StartCoroutine(Set_Item_List());

        int Max_List_Count = BeginsData.Instance._inventorData._item.Count;
        EventDelegate cl = new EventDelegate();
        UIAtlas _atlas = Resources.Load("Atlas/Equipment/Goods", typeof(UIAtlas)) as UIAtlas;
        for (int i = 0; i < Max_List_Count; i++)
        {
            // Items whose count is zero or less get no slot.
            if (BeginsData.Instance._inventorData._item[i].count > 0) //리스팅
            {
                GameObject _item = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
                _item.transform.parent = _inventoryMgr.Inventory_Grid.transform;
                cl = new EventDelegate();

                _item.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
                if (BeginsData.Instance._inventorData._item[i].code.Equals("summons_pack"))
                {
                    // A summon pack slot opens packs directly and passes its stock count, so it
                    // never becomes the selected slot.
                    cl.Set(_inventoryMgr.GetComponent<Inventory_Manager>(), "summons_pack_open");
                    cl.parameters[0].value = BeginsData.Instance._inventorData._item[i].count;
                }
                else
                {
                    cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
                    cl.parameters[0].obj = _item;
                }

                _item.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

                _item.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
                // The item code is used as the sprite name, which return_type later splits at '_'
                // to find the category.
                _item.transform.Find("Item").GetComponent<UISprite>().spriteName = BeginsData.Instance._inventorData._item[i].code;
                _item.transform.Find("count").GetComponent<UILabel>().text = BeginsData.Instance._inventorData._item[i].count.ToString();
                _item.transform.Find("count").gameObject.SetActive(true);
                _item.transform.Find("Rating").gameObject.SetActive(false);
                _item.transform.localScale = Vector3.one;
                _item.transform.localPosition = Vector3.one;
            }
        }


        // The grid is enabled only after all slots are parented, followed by a scroll reset so the
        // list starts at the top.
        _inventoryMgr.Inventory_Grid.GetComponent<UIGrid>().enabled = true;
        _inventoryMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();


        yield return null;
    }

    public IEnumerator Set_Item_List()
    {
        Destroy_Childeren(_inventoryMgr.Inventory_Grid);


        yield return null;
    }

    private void Destroy_Childeren(GameObject g)
    {
        Transform[] _transform = g.GetComponentsInChildren<Transform>();
        if (_transform != null)
        {
            for (int i = 0; i < (_transform.Length); i++)
            {
                // GetComponentsInChildren includes the grid's own transform, which is skipped so
                // only the slots are destroyed.
                if (_transform[i] != g.transform)
                    Destroy(_transform[i].gameObject);
            }
        }
    }
}
