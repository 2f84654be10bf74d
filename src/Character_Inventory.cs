/*
 * Fills the inventory grid with one clickable entry per owned weapon or armor and turns a clicked
 * entry into an equip request. Each Arrangement coroutine first clears the grid through
 * Set_Item_List. It then clones the prefab, wires the clone's trigger to
 * Character_Button.Item_Click_But with the clone as the argument, and names the clone after the
 * item id. Item_Add later reads that name back from the clicked item and asks the scene manager to
 * equip it into a slot chosen from the item code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character_Inventory : MonoBehaviour
{
	private CharaterSceneManger _charMgr;

	[SerializeField]
	private UIAtlas[] EquipAtlas;

	[SerializeField]
	private GameObject InventoryItemPrefab;

	public void Init( CharaterSceneManger _mgr )
	{
		_charMgr = _mgr;
		// Weapons are listed first; _charMgr must be assigned before this starts because the
		// coroutine uses it.
		StartCoroutine (Arrangement_Item_Weapon(BeginsData.Instance._inventorData._weapon));
	}

	/// <summary>
	/// 인벤토리 무기 정보를 얻어와서 가방 생성.
	/// </summary>
	/// <param name="my_item">My item.</param>
	public IEnumerator Arrangement_Item_Weapon( List<Inventory_class.weapon> my_item )
	{
		
		// Waits for the old entries to be cleared before adding new ones.
		yield return StartCoroutine (Set_Item_List ());
		int Max_List_Count = BeginsData.Instance._inventorData._weapon.Count;
		EventDelegate cl = new EventDelegate ();
		for (int i = 0; i < Max_List_Count; i++) 
		{
			GameObject clone = (GameObject)Instantiate (InventoryItemPrefab);
			clone.transform.parent = _charMgr.Inventory_Grid.transform;
			// A fresh delegate is made for each clone so that each button passes its own clone.
			cl = new EventDelegate ();
			clone.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
            Character_Button character_Button = _charMgr._char_but.GetComponent<Character_Button>();
            cl.Set (character_Button, "Item_Click_But");
			cl.parameters [0].obj = clone;
			clone.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (cl);
			// Atlas 0 holds weapon icons and atlas 1 holds armor icons; the icon sprite is named
			// by the item code.
			clone.transform.Find ("Item").GetComponent<UISprite> ().atlas = EquipAtlas [0];
			clone.transform.Find ("Item").GetComponent<UISprite> ().spriteName = BeginsData.Instance._inventorData._weapon [i].code;
			clone.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = _charMgr.Get_rating_weapon (BeginsData.Instance._inventorData._weapon [i].code);
			// The clone is named by item id because Item_Add passes click_Item.name to Add_Item.
			clone.gameObject.name = BeginsData.Instance._inventorData._weapon [i].id;			
			clone.transform.localScale = Vector3.one;
			clone.transform.localPosition = Vector3.one;
		}
		// The grid is enabled after every clone is parented so it lays them all out, and the
		// scroll view is then reset to the start.
		_charMgr.Inventory_Grid.GetComponent<UIGrid> ().enabled = true;
		_charMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		yield return null;
	}

	public IEnumerator Arrangement_Item_Armor( List<Inventory_class.armor> my_item )
	{
		yield return StartCoroutine (Set_Item_List ());
		int Max_List_Count = BeginsData.Instance._inventorData._armor.Count;
		EventDelegate cl = new EventDelegate ();
		for (int i = 0; i < Max_List_Count; i++)
		{
			GameObject clone = (GameObject)Instantiate (InventoryItemPrefab);
			clone.transform.parent = _charMgr.Inventory_Grid.transform;
			cl = new EventDelegate ();
			clone.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
            Character_Button character_Button = _charMgr._char_but.GetComponent<Character_Button>();
            cl.Set (character_Button, "Item_Click_But");
			cl.parameters [0].obj = clone;
			clone.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (cl);
			clone.transform.Find ("Item").GetComponent<UISprite> ().atlas = EquipAtlas [1];
			clone.transform.Find ("Item").GetComponent<UISprite> ().spriteName = BeginsData.Instance._inventorData._armor [i].code;
			clone.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = _charMgr.Get_rating_armor (BeginsData.Instance._inventorData._armor [i].code);
			clone.gameObject.name = BeginsData.Instance._inventorData._armor [i].id;			
			clone.transform.localScale = Vector3.one;
			clone.transform.localPosition = Vector3.one;
		}
		_charMgr.Inventory_Grid.GetComponent<UIGrid> ().enabled = true;
		_charMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		yield return null;
	}

	/// <summary>
	/// 인벤토리 가방 아이템 리스트 초기화.
	/// </summary>
	public IEnumerator Set_Item_List()
	{
		// Destroy removes objects at the end of the frame, so the yield afterwards lets that frame
		// finish before new clones are added.
		if (!_charMgr.Inventory_Grid.transform.childCount.Equals (0)) {

			Destroy_Childeren(_charMgr.Inventory_Grid);
		}
		yield return null;
	}

	void Destroy_Childeren( GameObject g )
	{
		// GetComponentsInChildren includes g's own transform, which is skipped so the grid itself
		// survives.
		Transform[] childs = g.GetComponentsInChildren<Transform> ();
		if (childs != null) {
			for (var i = 0; i < childs.Length; i++) {
				if (childs [i] != g.transform) {
					Destroy (childs [i].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// 아이템 착용.
	/// </summary>
	/// <param name="code">Code.</param>
	public void Item_Add( string code )
	{
		// The target character's code is read from the Code_Label text on the selected character.
		string _code = _charMgr._char_but.click_Char.transform.Find("Code_Label").GetComponent<UILabel>().text;
		// The prefix before the first underscore decides the slot. For weapons, Type1 1 or 2
		// selects that slot, and any other value, including 0 for an unknown code, selects 3;
		// armor selects 4. Codes with other prefixes do nothing.
		if ( code.Split('_')[0] == "weapon" )
		{
            if (Get_Weapon_Type(code) == 1)
            {
				_charMgr.Add_Item( _code , _charMgr._char_but.click_Item.name, 1 );
			} else if (Get_Weapon_Type(code) == 2) {
				_charMgr.Add_Item( _code , _charMgr._char_but.click_Item.name, 2 );
			} else {
				_charMgr.Add_Item( _code , _charMgr._char_but.click_Item.name, 3 );
			}
		} else if (code.Split ('_') [0] == "armor") {
			_charMgr.Add_Item (_code, _charMgr._char_but.click_Item.name, 4 );
		}
	}

	/// <summary>
	/// Returns the parsed Type1 of the first weapon row with this code, or 0 when there is none;
	/// int.Parse throws if Type1 is not an integer.
	/// </summary>
	int Get_Weapon_Type( string code )
	{
		for( int i = 0; i < ItemData.Instance._item_weapon.Count; i ++ )
		{
			if( ItemData.Instance._item_weapon[i].Code == code )
			{
				return int.Parse(ItemData.Instance._item_weapon[i].Type1);
			}
		}
		return 0;
	}
}
