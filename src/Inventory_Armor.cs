/*
 * Builds the armor page of an inventory screen as a grid of clickable tiles. Init records the
 * manager, marks the second tab as active, shows the armor count label and starts the rebuild
 * coroutine. That coroutine runs three steps in order: clear the four rating lists and the grid,
 * sort the shared armor data into those lists by rating letter, then create one tile per armor in
 * either L-U-R-N or N-R-U-L order, picked by the manager's Ranking_up flag. Every tile routes its
 * clicks to Inventory_Button.Item_Click_But with the tile itself as the argument.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Inventory_Armor : MonoBehaviour {

	Inventory_Manager _inventoryMgr;

	/// <summary>
	/// Armor items sorted by the rating letter the manager returns for their code: n_ holds "N", r_
	/// holds "R", u_ holds "U", l_ holds "L". These lists persist between rebuilds, so
	/// Set_Item_List must empty them before Set_Ranking_List refills them, or items would appear
	/// twice.
	/// </summary>
	List<Inventory_class.armor> n_armor = new List<Inventory_class.armor>();
	List<Inventory_class.armor> r_armor = new List<Inventory_class.armor>();
	List<Inventory_class.armor> u_armor = new List<Inventory_class.armor>();
	List<Inventory_class.armor> l_armor = new List<Inventory_class.armor>();

	/// <summary>
	/// Must be called before any coroutine here, since all of them read _inventoryMgr. The rebuild
	/// is started but not awaited, so the tab sprites and count label below are set while the grid
	/// is still being filled.
	/// </summary>
	public void Init(Inventory_Manager _mgr)
	{
		_inventoryMgr = _mgr;
		StartCoroutine (Arrangement_Item_Armor (BeginsData.Instance._inventorData._armor));

		_inventoryMgr.top1.spriteName = "tep_off";
		_inventoryMgr.top2.spriteName = "tep_on";
		_inventoryMgr.top3.spriteName = "tep_off";

		_inventoryMgr.count_label.gameObject.SetActive (true);
		// Shows the count and the limit as "count/max", e.g. 12 of 50 gives "12/50".
		_inventoryMgr.count_label.text = ServerData.inventory_armor_count + "/" + ServerData.inventory_armor_max_count;

		_inventoryMgr.list_but.gameObject.SetActive (true);
	}

	/// <summary>
	/// Each step is awaited through yield return StartCoroutine, so sorting only begins after the
	/// clear step's frame has passed, and tiles are only built from fully sorted lists.
	/// </summary>
	public IEnumerator Arrangement_Item_Armor(List<Inventory_class.armor> my_item)
	{
		yield return StartCoroutine (Set_Item_List());
		yield return StartCoroutine (Set_Ranking_List());

		if (_inventoryMgr.Ranking_up) {
			yield return StartCoroutine (Arrangement_Item_Armor1 ());
		} else {
			yield return StartCoroutine (Arrangement_Item_Armor2 ());
		}
		yield return null;
	}

	/// <summary>
	/// Resets the page. The yield afterward lets the frame end, by which point Unity has carried
	/// out the destroys queued by Destroy_Childeren, so the old tiles are gone before new ones are
	/// parented to the grid.
	/// </summary>
	public IEnumerator Set_Item_List()
	{
		n_armor.Clear ();
		r_armor.Clear ();
		u_armor.Clear ();
		l_armor.Clear ();
		Destroy_Childeren (_inventoryMgr.Inventory_Grid);
		yield return null;
	}

	/// <summary>
	/// Walks the shared armor list once and appends each item to the list for its rating.
	/// Get_rating_armor may be called up to four times for one item, once per letter tested. An
	/// item whose rating is none of N, R, U or L goes into no list and gets no tile.
	/// </summary>
	public IEnumerator Set_Ranking_List()
	{
		int Max_List_Count = BeginsData.Instance._inventorData._armor.Count;
		for (int i = 0; i < Max_List_Count; i++) {
			if (_inventoryMgr.Get_rating_armor (BeginsData.Instance._inventorData._armor [i].code).Equals ("N")) {
				n_armor.Add (BeginsData.Instance._inventorData._armor [i]);
			} else if (_inventoryMgr.Get_rating_armor (BeginsData.Instance._inventorData._armor [i].code).Equals ("R")) {
				r_armor.Add (BeginsData.Instance._inventorData._armor [i]);
			} else if (_inventoryMgr.Get_rating_armor (BeginsData.Instance._inventorData._armor [i].code).Equals ("U")) {
				u_armor.Add (BeginsData.Instance._inventorData._armor [i]);
			} else if (_inventoryMgr.Get_rating_armor (BeginsData.Instance._inventorData._armor [i].code).Equals ("L")) {
				l_armor.Add (BeginsData.Instance._inventorData._armor [i]);
			}
		}
		yield return null;
	}

	/// <summary>
	/// GetComponentsInChildren also returns the root's own Transform and every deeper descendant,
	/// so the root is skipped to keep the grid object itself alive. Object.Destroy is deferred
	/// until the end of the frame.
	/// </summary>
	void Destroy_Childeren(GameObject g)
	{
		Transform[] children= g.GetComponentsInChildren<Transform>();
		if(null!=children) {
			for(int i=0;i<children.Length;i++) {
				if(children[i]!=g.transform) {
					Object.Destroy(children[i].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Creates tiles in the order L, U, R, N, used when Ranking_up is true. The four loops differ
	/// only in the source list and the rating sprite name.
	/// </summary>
	public IEnumerator Arrangement_Item_Armor1()
	{
		EventDelegate ed = new EventDelegate ();

		// Loaded once and shared by every tile; each tile's icon is looked up in it by the armor
		// code.
		UIAtlas _atlas = Resources.Load ("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;

		for (int i = 0; i < l_armor.Count; i++) {
			// Each tile is a fresh copy of the prefab, parented under the grid and named by the
			// armor id.
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = l_armor [i].id;

			ed = new EventDelegate ();
			// Clears any handlers already on the prefab's trigger so each tile fires exactly one
			// delegate. The delegate targets Item_Click_But, whose single GameObject parameter is
			// filled with the tile, so a click hands that tile to the button handler.
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = l_armor [i].code;
			// The count text is hidden for armor; the rating badge is shown with the letter of the
			// list being drawn.
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "L";
			obj.transform.gameObject.name = l_armor [i].id;
			// Scale is reset to one after parenting so the tile keeps its prefab size under the
			// grid's transform.
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < u_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = u_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = u_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "U";
			obj.transform.gameObject.name = u_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < r_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = r_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = r_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "R";
			obj.transform.gameObject.name = r_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < n_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = n_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = n_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "N";
			obj.transform.gameObject.name = n_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		// Enabled only after every tile is parented, so the grid handles the full set of children
		// at once; ResetPosition then returns the scroll view to its starting offset.
		_inventoryMgr.Inventory_Grid.GetComponent<UIGrid> ().enabled = true;
		_inventoryMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		yield return null;
	}

	/// <summary>
	/// Creates tiles in the order N, R, U, L, used when Ranking_up is false. Apart from the order,
	/// each tile is built the same way as in Arrangement_Item_Armor1.
	/// </summary>
	public IEnumerator Arrangement_Item_Armor2()
	{
		EventDelegate ed = new EventDelegate ();

		UIAtlas _atlas = Resources.Load ("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;

		// Same tile setup as the L loop above: new prefab copy under the grid, named by id, one
		// click delegate passing the tile, icon from the armor atlas, count hidden, rating badge
		// "N".
		for (int i = 0; i < n_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = n_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = n_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "N";
			obj.transform.gameObject.name = n_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < r_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = r_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = r_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "R";
			obj.transform.gameObject.name = r_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < u_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = u_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = u_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "U";
			obj.transform.gameObject.name = u_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < l_armor.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/Inventory_Item")) as GameObject;
			obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			obj.name = l_armor [i].id;

			ed = new EventDelegate ();
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Clear ();
			ed.Set (_inventoryMgr._inventory_Button.GetComponent<Inventory_Button> (), "Item_Click_But");
			ed.parameters [0].obj = obj;
			obj.GetComponent<SubEventTrigger> ().onButtonDelegate.Add (ed);

			obj.transform.Find ("Item").GetComponent<UISprite> ().atlas = _atlas;
			obj.transform.Find ("Item").GetComponent<UISprite> ().spriteName = l_armor [i].code;
			obj.transform.Find ("count").gameObject.SetActive (false);
			obj.transform.Find ("Rating").gameObject.SetActive (true);
			obj.transform.Find ("Rating").GetComponent<UISprite> ().spriteName = "L";
			obj.transform.gameObject.name = l_armor [i].id;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.one;
		}

		// As above, the grid is enabled and the scroll view reset only once all tiles exist.
		_inventoryMgr.Inventory_Grid.GetComponent<UIGrid> ().enabled = true;
		_inventoryMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		yield return null;
	}
}
