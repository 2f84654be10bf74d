/*
 * Rebuilds the weapon page of an inventory grid from the player's weapon list held in BeginsData.
 * Init stores the manager, sets the tab sprites and the count label, then starts a coroutine
 * chain. The chain clears the grid and the four rating buckets, sorts each weapon into a bucket by
 * the letter Get_rating_weapon returns, and creates one clickable tile per weapon. The manager's
 * Ranking_up flag picks the bucket order, Legend down to Normal or Normal up to Legend. The bucket
 * lists are shared between the sorting and tile-building steps and are emptied at the start of
 * every rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Inventory_Weapon : MonoBehaviour {
	/// <summary>
	/// Set only by Init, and every other method reads it, so Init must run before any coroutine
	/// here is started.
	/// </summary>
	Inventory_Manager _inventoryMgr;

	/// <summary>
	/// A weapon whose rating letter is none of N, R, U or L lands in no bucket and so gets no tile.
	/// </summary>
	private List<Inventory_class.weapon> n_weapon = new List<Inventory_class.weapon>(); //Normal
	private List<Inventory_class.weapon> r_weapon = new List<Inventory_class.weapon>(); //Rare
	private List<Inventory_class.weapon> u_weapon = new List<Inventory_class.weapon>(); //Hero
	private List<Inventory_class.weapon> l_weapon = new List<Inventory_class.weapon>(); //Legend

	/// <summary>
	/// StartCoroutine runs the chain only up to its first yield, so the tab and label lines below
	/// execute before the grid has been rebuilt.
	/// </summary>
	public void Init(Inventory_Manager _mgr) {
		_inventoryMgr = _mgr;
		StartCoroutine(Arrangement_Item_Weapon(BeginsData.Instance._inventorData._weapon));
		_inventoryMgr.top1.spriteName = "tep_on";
		_inventoryMgr.top2.spriteName = "tep_off";
		_inventoryMgr.top3.spriteName = "tep_off";

		_inventoryMgr.count_label.gameObject.SetActive(true);
		// Shown as current over maximum: a count of 12 and a maximum of 50 gives "12/50".
		_inventoryMgr.count_label.text = ServerData.inventory_weapon_count + "/" + ServerData.inventory_weapon_max_count;
		_inventoryMgr.list_but.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each step is awaited with yield return StartCoroutine, so clearing finishes before sorting,
	/// and sorting before any tile is built; the buckets are filled from BeginsData.
	/// </summary>
	public IEnumerator Arrangement_Item_Weapon(List<Inventory_class.weapon> my_item) {
		yield return StartCoroutine(Set_Item_List());
		yield return StartCoroutine(Set_Ranking_List());
		// When Ranking_up is true, tiles are built Legend first, otherwise Normal first; each tile
		// is parented as it is created, so this becomes the order of children under the grid.
		if (_inventoryMgr.Ranking_up == true) {
			yield return StartCoroutine(Arrangement_Item_Weapon1());
		}
		else {
			yield return StartCoroutine(Arrangement_Item_Weapon2());
		}
		yield return null;
	}

	/// <summary>
	/// Walks every weapon in BeginsData once and appends it to the bucket for its rating letter,
	/// keeping inventory order inside each bucket; for example, ratings R, N, R put two weapons in
	/// r_weapon and one in n_weapon. The buckets are not cleared here, so Set_Item_List must run
	/// first or weapons would be added twice.
	/// </summary>
	public IEnumerator Set_Ranking_List() {
		int Max_List_Count = 0;
		Max_List_Count = BeginsData.Instance._inventorData._weapon.Count;
		for (int i = 0; i < Max_List_Count; i++) {
			// The comparison is exact and case-sensitive, so a lower-case letter matches no
			// bucket.
			if (_inventoryMgr.Get_rating_weapon(BeginsData.Instance._inventorData._weapon[i].code).Equals("N")) {
				n_weapon.Add(BeginsData.Instance._inventorData._weapon[i]);
			}
			else if (_inventoryMgr.Get_rating_weapon(BeginsData.Instance._inventorData._weapon[i].code).Equals("R")) {
				r_weapon.Add(BeginsData.Instance._inventorData._weapon[i]);
			}
			else if (_inventoryMgr.Get_rating_weapon(BeginsData.Instance._inventorData._weapon[i].code).Equals("U")) {
				u_weapon.Add(BeginsData.Instance._inventorData._weapon[i]);
			}
			else if (_inventoryMgr.Get_rating_weapon(BeginsData.Instance._inventorData._weapon[i].code).Equals("L")) {
				l_weapon.Add(BeginsData.Instance._inventorData._weapon[i]);
			}
		}
		yield return null;
	}
	/// <summary>
	/// Empties the buckets, removes every existing tile under the grid, then yields one frame.
	/// Destroy is carried out after the current frame's update loop, so after the yield the old
	/// tiles are gone before new ones are added.
	/// </summary>
	public IEnumerator Set_Item_List() {
		n_weapon.Clear();
		r_weapon.Clear();
		u_weapon.Clear();
		l_weapon.Clear();

		Destroy_Childeren(_inventoryMgr.Inventory_Grid);
		yield return null;
	}
	/// <summary>
	/// GetComponentsInChildren returns the root's own Transform as well as every descendant, so the
	/// root is skipped to keep the grid object itself; grandchildren are destroyed along with their
	/// parents.
	/// </summary>
	private void Destroy_Childeren(GameObject g) {
		Transform[] _ts = g.GetComponentsInChildren<Transform>();
		if (_ts != null) {
			for (int i = 0; i < _ts.Length; ++i) {
				if (_ts[i] != g.transform) {
					Destroy(_ts[i].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Builds tiles in the order Legend, Hero, Rare, Normal. Each block loads the Inventory_Item
	/// prefab, parents it to the grid and names it after the weapon id. It then sets the weapon
	/// sprite from the shared atlas, sets the rating letter sprite and hides the count child. The
	/// prefab must have a SubEventTrigger and children named Item, count and Rating, or Find or
	/// GetComponent returns null and the call throws.
	/// </summary>
	public IEnumerator Arrangement_Item_Weapon1() {
		int Max_List_Count = 0;
		Max_List_Count = BeginsData.Instance._inventorData._weapon.Count;
		// A fresh delegate is created for every tile, so each tile's click handler carries its own
		// parameter.
		EventDelegate cl = new EventDelegate();

		UIAtlas _atlas;
		_atlas = (UIAtlas)Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas));
		for (int i = 0; i < l_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = l_weapon[i].id;
			// Clearing before adding leaves the tile with exactly one handler: Item_Click_But on
			// the manager's Inventory_Button, with this tile as its first parameter, so the
			// handler receives the clicked tile, whose name is the weapon id.
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			// The sprite shown is the atlas sprite whose name equals the weapon code.
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = l_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "L";
			// Assigning transform.parent keeps the world scale, so local scale is set back to one
			// to match the grid; the local position is overwritten when the UIGrid lays out its
			// children.
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < u_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = u_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = u_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "U";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < r_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = r_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = r_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "R";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < n_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = n_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = n_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "N";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}


		// Enabling UIGrid lets it arrange all the new tiles, and resetting the parent UIScrollView
		// afterwards returns the view to the start of the refreshed content; the grid must sit
		// directly under the scroll view.
		_inventoryMgr.Inventory_Grid.GetComponent<UIGrid>().enabled = true;
		_inventoryMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		yield return null;
	}

	/// <summary>
	/// Builds tiles the same way as Arrangement_Item_Weapon1, in the reverse bucket order Normal,
	/// Rare, Hero, Legend. Any change to tile setup has to be made in both methods and in all four
	/// blocks of each.
	/// </summary>
	public IEnumerator Arrangement_Item_Weapon2() {
		int Max_List_Count = 0;
		Max_List_Count = BeginsData.Instance._inventorData._weapon.Count;
		EventDelegate cl = new EventDelegate();

		UIAtlas _atlas;
		_atlas = (UIAtlas)Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas));
		for (int i = 0; i < n_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = n_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = n_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "N";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < r_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = r_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = r_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "R";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < u_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = u_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = u_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "U";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		for (int i = 0; i < l_weapon.Count; i++) {
			GameObject _obj = Instantiate(Resources.Load("Prefabs/Inventory_Item") as GameObject);
			_obj.transform.parent = _inventoryMgr.Inventory_Grid.transform;
			_obj.name = l_weapon[i].id;
			cl = new EventDelegate();
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
			cl.Set(_inventoryMgr._inventory_Button.GetComponent<Inventory_Button>(), "Item_Click_But");
			cl.parameters[0].obj = _obj;
			_obj.GetComponent<SubEventTrigger>().onButtonDelegate.Add(cl);

			_obj.transform.Find("Item").GetComponent<UISprite>().atlas = _atlas;
			_obj.transform.Find("Item").GetComponent<UISprite>().spriteName = l_weapon[i].code;
			_obj.transform.Find("count").gameObject.SetActive(false);
			_obj.transform.Find("Rating").gameObject.SetActive(true);
			_obj.transform.Find("Rating").GetComponent<UISprite>().spriteName = "L";
			_obj.transform.localScale = Vector3.one;
			_obj.transform.localPosition = Vector3.one;
		}

		_inventoryMgr.Inventory_Grid.GetComponent<UIGrid>().enabled = true;
		_inventoryMgr.Inventory_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		yield return null;
	}

}
