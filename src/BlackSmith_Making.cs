/*
 * Builds and swaps the item slots of a blacksmith screen's scrolling grid: recipes the player can
 * make, and the weapons and armor they own. Init must run first to supply the scene and user data;
 * BasicSetting then creates every slot object once, parked under goBlank, and shows the weapon
 * recipes. Tab handlers, the inventory reset coroutine and Create_AddItem move slots between
 * goBlank and the grid rather than creating or destroying them, except for one destroyed inventory
 * slot. After each change, blank placeholders pad the grid to 20 slots or to a multiple of 5, and
 * the grid is repositioned. Clicking a slot marks it with a check sprite and opens the scene's
 * info panel in a mode picked by the last main tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class BlackSmith_Making : MonoBehaviour {
	/// <summary>
	/// Source of the player's rank (main.rank_lv), the info panel and the isClick flag that this
	/// class shares with the scene to drop overlapping clicks.
	/// </summary>
	private BlackSmithScene blackSmith;
	private User user;
	[SerializeField] private UIPanel scroll;
	[SerializeField] private UIGrid grid;
	/// <summary>
	/// Hidden holding parent: any slot not shown in the grid is reparented here and zeroed in
	/// position, so grid.transform.childCount counts only the visible slots.
	/// </summary>
	[SerializeField] private GameObject goBlank;
	[SerializeField] private UIToggle tgBtnMakingWeapon;
	[SerializeField] private UIToggle tgBtnInventoryWeapon;
	/// <summary>
	/// Check-mark object of the currently selected slot, or null when nothing is selected;
	/// BtnItemSelect and OnDisable keep it in step with what is shown.
	/// </summary>
	[HideInInspector] public GameObject select_checked;
	
	/// <summary>
	/// One entry per recipe in user.bsAllMaking, in the same order; grade is the rating letter
	/// shown on the slot.
	/// </summary>
	private List<stMaking> arrAllMakingItem = new List<stMaking> ();
	private List<stWeapon> arrMyWeapon = new List<stWeapon> ();
	private List<stArmor> arrMyArmor = new List<stArmor> ();
	/// <summary>
	/// Always exactly 20 placeholder slots after Create_BlankItem; the padding code indexes into
	/// this list and never needs more than 20.
	/// </summary>
	private List<GameObject> arrBlankItem = new List<GameObject> ();
	/// <summary>
	/// Name of the main tab last turned on in BtnTypeTag; BtnItemSelect reads it to choose the info
	/// panel mode, so it must be set before any slot is clicked.
	/// </summary>
	private string tagType;
	
	public struct stMaking {
		public GameObject g;
		public string grade;
		public string type;
	}
	
	/// <summary>
	/// Owned weapon slot; min and max are kept only so Inventory_Reset can find this slot again by
	/// its attack range.
	/// </summary>
	public struct stWeapon {
		public GameObject g;
		public float min;
		public float max;
	}
	
	/// <summary>
	/// Owned armor slot; armor and health serve as the lookup key for Inventory_Reset, just as min
	/// and max do for weapons.
	/// </summary>
	public struct stArmor {
		public GameObject g;
		public float armor;
		public float health;
	}
	
	/// <summary>
	/// Must be called before BasicSetting, because the Create_ methods read user and the rank check
	/// reads blackSmith.main.
	/// </summary>
	public void Init(BlackSmithScene _scene, User _user) {
		blackSmith = _scene;
		user = _user;
	}
	
	/// <summary>
	/// Each call instantiates a new set of slots and appends it to the lists, so it is meant to run
	/// once after Init.
	/// </summary>
	public void BasicSetting() {
		Create_AllMakingItem();
		Create_MyWeapon ();
		Create_MyArmor ();
		Create_BlankItem ();

		// Weapon recipes unlock by grade with rank: below 2 only N, from 2 N and R, from 4 N, R
		// and U, and from 6 every weapon recipe whatever its grade.
		if (blackSmith.main.rank_lv >= 6) {
			for (int i=0; i< arrAllMakingItem.Count; i++) {
				if (arrAllMakingItem [i].type.Equals ("weapon")) {
					arrAllMakingItem [i].g.transform.parent = grid.transform;
				}
			}
		} else if (blackSmith.main.rank_lv >= 4) {
			for (int i=0; i< arrAllMakingItem.Count; i++) {
				if (arrAllMakingItem [i].type.Equals ("weapon")) {
					if (arrAllMakingItem [i].grade.Equals ("N") ||
						arrAllMakingItem [i].grade.Equals ("R") ||
						arrAllMakingItem [i].grade.Equals ("U")) {
						
						arrAllMakingItem [i].g.transform.parent = grid.transform;
					}
				}
			}
		} else if (blackSmith.main.rank_lv >= 2) {
			for (int i=0; i< arrAllMakingItem.Count; i++) {
				if (arrAllMakingItem [i].type.Equals ("weapon")) {
					if (arrAllMakingItem [i].grade.Equals ("N") ||
						arrAllMakingItem [i].grade.Equals ("R")) {
						
						arrAllMakingItem [i].g.transform.parent = grid.transform;
					}
				}
			}
		} else {
			for (int i=0; i< arrAllMakingItem.Count; i++) {
				if (arrAllMakingItem [i].type.Equals ("weapon")) {
					if (arrAllMakingItem [i].grade.Equals ("N")) {
						arrAllMakingItem [i].g.transform.parent = grid.transform;
					}
				}
			}
		}

		// Padding: with 20 or fewer visible slots, blanks fill the grid up to 20; with more,
		// blanks fill it up to the next multiple of 5.
		int refreshSize = grid.transform.childCount;
		if (grid.transform.childCount > 20) {
			int num = grid.transform.childCount % 5;
			// Maps the remainder r (1 to 4) to 5 - r; a remainder of 0 stays 0. Example: 23 slots
			// gives 23 % 5 = 3, so 2 blanks make 25.
			if (num == 1) num = 4;
			else if (num == 2) num = 3;
			else if (num == 3) num = 2;
			else if (num == 4) num = 1;
			// refreshSize cancels out, so repeat equals num and is at most 4, well within the 20
			// blanks.
			int repeat = refreshSize + num - refreshSize;
			for (int i=0; i<repeat; i++) {
				arrBlankItem [i].transform.parent = grid.transform;
			}
		} else {
			// Example: 7 visible slots gives 20 - 7 = 13 blanks; an empty grid takes all 20.
			int repeat = 20 - refreshSize;
			for (int i=0; i<repeat; i++) {
				arrBlankItem [i].transform.parent = grid.transform;
			}
		}

		// Reposition lays the children out in sibling order, so real slots come first and the
		// blanks added after them fill the tail.
		grid.Reposition ();
		// Turning the grid object off and on makes it and its children run their disable and
		// enable handlers after the rearrangement.
		grid.gameObject.SetActive (false);
		grid.gameObject.SetActive (true);
	}

	/// <summary>
	/// Removes one owned weapon or armor slot matched by stats, then rebuilds that type's list in
	/// the grid. _param_1 and _param_2 are MinAtk and MaxAtk for "weapon", and health and armor for
	/// "armor"; any other _type only resets the scroll and the layout.
	/// </summary>
	public IEnumerator Inventory_Reset(string _type, int _param_1, int _param_2) {
		// Returns the scroll panel to its starting clip window and position, so the rebuilt list
		// is viewed from the top.
		scroll.clipRange = new Vector4 (0f, -10f, 630f, 500f);
		scroll.clipOffset = Vector2.zero;
		scroll.transform.localPosition = Vector3.zero;
		if (_type.Equals ("weapon")) {
			for (int i=0; i<arrMyWeapon.Count; i++) {
				// Stats are truncated before comparing: a weapon with MinAtk 12.6 matches _param_1
				// 12, and so does one with 12.2.
				if ((int)arrMyWeapon [i].min == _param_1) {
					if ((int)arrMyWeapon [i].max == _param_2) {
						Destroy (arrMyWeapon [i].g);
						arrMyWeapon.RemoveAt (i);
						// Only the first matching slot is removed; if none matches, the list is
						// still rebuilt unchanged.
						break;
					}
				}
			}
			// Destroy takes effect only at the end of the frame, so waiting here keeps the
			// destroyed slot out of the childCount used for padding.
			yield return new WaitForEndOfFrame ();
			// Parking the blanks and then every weapon slot before reparenting the weapons back
			// puts them last in sibling order, without blanks between them.
			for (int i=0; i<arrBlankItem.Count; i++) {
				arrBlankItem [i].transform.parent = goBlank.transform;
				arrBlankItem [i].transform.localPosition = Vector3.zero;
			}
			for (int i=0; i<arrMyWeapon.Count; i++) {
				arrMyWeapon [i].g.transform.parent = goBlank.transform;
				arrMyWeapon [i].g.transform.localPosition = Vector3.zero;
			}
			for (int i=0; i<arrMyWeapon.Count; i++) {
				arrMyWeapon [i].g.transform.parent = grid.transform;
			}
		} else if (_type.Equals ("armor")) {
			for (int i=0; i<arrMyArmor.Count; i++) {
				// Note the order for armor: _param_1 is compared with health and _param_2 with
				// armor.
				if ((int)arrMyArmor [i].health == _param_1) {
					if ((int)arrMyArmor [i].armor == _param_2) {
						Destroy (arrMyArmor [i].g);
						arrMyArmor.RemoveAt (i);
						break;
					}
				}
			}
			yield return new WaitForEndOfFrame ();
			for (int i=0; i<arrBlankItem.Count; i++) {
				arrBlankItem [i].transform.parent = goBlank.transform;
				arrBlankItem [i].transform.localPosition = Vector3.zero;
			}
			for (int i=0; i<arrMyArmor.Count; i++) {
				arrMyArmor [i].g.transform.parent = goBlank.transform;
				arrMyArmor [i].g.transform.localPosition = Vector3.zero;
			}
			for (int i=0; i<arrMyArmor.Count; i++) {
				arrMyArmor [i].g.transform.parent = grid.transform;
			}
		}

		// Blanks are added only while this object is active; otherwise the grid keeps just the
		// real slots.
		if (gameObject.activeSelf) {
			int refreshSize = grid.transform.childCount;
			if (grid.transform.childCount > 20) {
				int num = grid.transform.childCount % 5;
				if (num == 1) num = 4;
				else if (num == 2) num = 3;
				else if (num == 3) num = 2;
				else if (num == 4) num = 1;
				int repeat = refreshSize + num - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			} else {
				int repeat = 20 - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			}
		}

		grid.Reposition ();
		grid.gameObject.SetActive (false);
		grid.gameObject.SetActive (true);
	}

	/// <summary>
	/// Handles the main tabs (making, smelting, inventory). It parks every slot, fills the grid for
	/// the tab whose toggle is now on, pads it and clears blackSmith.isClick. A toggle whose value
	/// is false only parks the slots.
	/// </summary>
	public void BtnTypeTag(UIToggle _typeTag) {
		blackSmith.info.Close ();
		scroll.clipRange = new Vector4 (0f, -10f, 630f, 500f);
		scroll.clipOffset = Vector2.zero;
		scroll.transform.localPosition = Vector3.zero;
		
		// All four lists go back under goBlank first, so the grid starts empty whatever tab was
		// showing.
		for (int i=0; i<arrAllMakingItem.Count; i++) {
			arrAllMakingItem[i].g.transform.parent = goBlank.transform;
			arrAllMakingItem[i].g.transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<arrBlankItem.Count; i++) {
			arrBlankItem[i].transform.parent = goBlank.transform;
			arrBlankItem[i].transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<arrMyWeapon.Count; i++) {
			arrMyWeapon[i].g.transform.parent = goBlank.transform;
			arrMyWeapon[i].g.transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<arrMyArmor.Count; i++) {
			arrMyArmor[i].g.transform.parent = goBlank.transform;
			arrMyArmor[i].g.transform.localPosition = Vector3.zero;
		}
		
		if (_typeTag.name.Equals ("btnMaking_Off") && _typeTag.value) {
			tagType = "btnMaking_Off";
			// The making tab shows weapon or armor recipes depending on the current state of the
			// weapon sub-tab toggle.
			if (tgBtnMakingWeapon.value) {
				if (blackSmith.main.rank_lv >= 6) {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("weapon")) {
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				} else if (blackSmith.main.rank_lv >= 4) {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("weapon")) {
							if (arrAllMakingItem [i].grade.Equals ("N") ||
								arrAllMakingItem [i].grade.Equals ("R") ||
								arrAllMakingItem [i].grade.Equals ("U")) {
								
								arrAllMakingItem [i].g.transform.parent = grid.transform;
							}
						}
					}
				} else if (blackSmith.main.rank_lv >= 2) {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("weapon")) {
							if (arrAllMakingItem [i].grade.Equals ("N") ||
								arrAllMakingItem [i].grade.Equals ("R")) {
								
								arrAllMakingItem [i].g.transform.parent = grid.transform;
							}
						}
					}
				} else {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("weapon")) {
							if (arrAllMakingItem [i].grade.Equals ("N")) {
								arrAllMakingItem [i].g.transform.parent = grid.transform;
							}
						}
					}
				}
			} else if (!tgBtnMakingWeapon.value) {
				// Armor recipes unlock one rank later than weapons: N below 3, N and R from 3, N,
				// R and U from 5, and everything from 7.
				if (blackSmith.main.rank_lv >= 7) {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("armor")) {
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				} else if (blackSmith.main.rank_lv >= 5) {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("armor")) {
							if (arrAllMakingItem [i].grade.Equals ("N") ||
								arrAllMakingItem [i].grade.Equals ("R") ||
								arrAllMakingItem [i].grade.Equals ("U")) {
								
								arrAllMakingItem [i].g.transform.parent = grid.transform;
							}
						}
					}
				} else if (blackSmith.main.rank_lv >= 3) {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("armor")) {
							if (arrAllMakingItem [i].grade.Equals ("N") ||
								arrAllMakingItem [i].grade.Equals ("R")) {
								
								arrAllMakingItem [i].g.transform.parent = grid.transform;
							}
						}
					}
				} else {
					for (int i=0; i< arrAllMakingItem.Count; i++) {
						if (arrAllMakingItem [i].type.Equals ("armor")) {
							if (arrAllMakingItem [i].grade.Equals ("N")) {
								arrAllMakingItem [i].g.transform.parent = grid.transform;
							}
						}
					}
				}
			}
			int refreshSize = grid.transform.childCount;
			if (grid.transform.childCount > 20) {
				int num = grid.transform.childCount % 5;
				if (num == 1) num = 4;
				else if (num == 2) num = 3;
				else if (num == 3) num = 2;
				else if (num == 4) num = 1;
				int repeat = refreshSize + num - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			} else {
				int repeat = 20 - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			}
			grid.Reposition ();
			grid.gameObject.SetActive (false);
			grid.gameObject.SetActive (true);
			// Clears the shared click guard after the grid is rebuilt; this method does not check
			// the guard itself.
			blackSmith.isClick = false;
		} else if (_typeTag.name.Equals ("btnSmelting_Off") && _typeTag.value) {
			tagType = "btnSmelting_Off";
			// Smelting and inventory show the same owned items; they differ only in tagType, which
			// changes the info panel mode used on selection.
			if (tgBtnInventoryWeapon.value) {
				for (int i=0; i<arrMyWeapon.Count; i++) {
					arrMyWeapon[i].g.transform.parent = grid.transform;
				}
			} else if (!tgBtnInventoryWeapon.value) {
				for (int i=0; i<arrMyArmor.Count; i++) {
					arrMyArmor[i].g.transform.parent = grid.transform;
				}
			}
			int refreshSize = grid.transform.childCount;
			if (grid.transform.childCount > 20) {
				int num = grid.transform.childCount % 5;
				if (num == 1) num = 4;
				else if (num == 2) num = 3;
				else if (num == 3) num = 2;
				else if (num == 4) num = 1;
				int repeat = refreshSize + num - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			} else {
				int repeat = 20 - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			}
			grid.Reposition ();
			grid.gameObject.SetActive (false);
			grid.gameObject.SetActive (true);
			blackSmith.isClick = false;
		} else if (_typeTag.name.Equals ("btnInventory_Off") && _typeTag.value) {
			tagType = "btnInventory_Off";
			if (tgBtnInventoryWeapon.value) {
				for (int i=0; i<arrMyWeapon.Count; i++) {
					arrMyWeapon[i].g.transform.parent = grid.transform;
				}
			} else if (!tgBtnInventoryWeapon.value) {
				for (int i=0; i<arrMyArmor.Count; i++) {
					arrMyArmor[i].g.transform.parent = grid.transform;
				}
			}
			int refreshSize = grid.transform.childCount;
			if (grid.transform.childCount > 20) {
				int num = grid.transform.childCount % 5;
				if (num == 1) num = 4;
				else if (num == 2) num = 3;
				else if (num == 3) num = 2;
				else if (num == 4) num = 1;
				int repeat = refreshSize + num - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			} else {
				int repeat = 20 - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			}
			grid.Reposition ();
			grid.gameObject.SetActive (false);
			grid.gameObject.SetActive (true);
			blackSmith.isClick = false;
		}
	}

	/// <summary>
	/// Handles the sub-tabs (weapon or armor, for recipes or inventory). blackSmith.isClick is set
	/// for the whole rebuild, so a second call that arrives meanwhile is dropped.
	/// </summary>
	public void BtnTag(UIToggle _sender) {
		if (blackSmith.isClick) return;
		blackSmith.isClick = true;
		blackSmith.info.Close ();
		scroll.clipRange = new Vector4 (0f, -10f, 630f, 500f);
		scroll.clipOffset = Vector2.zero;
		scroll.transform.localPosition = Vector3.zero;
		
		for (int i=0; i<arrAllMakingItem.Count; i++) {
			arrAllMakingItem[i].g.transform.parent = goBlank.transform;
			arrAllMakingItem[i].g.transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<arrBlankItem.Count; i++) {
			arrBlankItem[i].transform.parent = goBlank.transform;
			arrBlankItem[i].transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<arrMyWeapon.Count; i++) {
			arrMyWeapon[i].g.transform.parent = goBlank.transform;
			arrMyWeapon[i].g.transform.localPosition = Vector3.zero;
		}
		for (int i=0; i<arrMyArmor.Count; i++) {
			arrMyArmor[i].g.transform.parent = goBlank.transform;
			arrMyArmor[i].g.transform.localPosition = Vector3.zero;
		}
		
		// Each branch needs the sender toggled on and this object active; otherwise no real slots
		// are added, and an active grid ends up holding just the 20 blanks.
		if (_sender.name.Equals("btnMakingWeapon") && _sender.value && gameObject.activeSelf) {
			if (blackSmith.main.rank_lv >= 6) {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("weapon")) {
						arrAllMakingItem [i].g.transform.parent = grid.transform;
					}
				}
			} else if (blackSmith.main.rank_lv >= 4) {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("weapon")) {
						if (arrAllMakingItem [i].grade.Equals ("N") ||
						    arrAllMakingItem [i].grade.Equals ("R") ||
						    arrAllMakingItem [i].grade.Equals ("U")) {
							
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				}
			} else if (blackSmith.main.rank_lv >= 2) {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("weapon")) {
						if (arrAllMakingItem [i].grade.Equals ("N") ||
						    arrAllMakingItem [i].grade.Equals ("R")) {
							
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				}
			} else {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("weapon")) {
						if (arrAllMakingItem [i].grade.Equals ("N")) {
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				}
			}
		} else if (_sender.name.Equals("btnMakingArmor") && _sender.value && gameObject.activeSelf) {
			if (blackSmith.main.rank_lv >= 7) {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("armor")) {
						arrAllMakingItem [i].g.transform.parent = grid.transform;
					}
				}
			} else if (blackSmith.main.rank_lv >= 5) {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("armor")) {
						if (arrAllMakingItem [i].grade.Equals ("N") ||
						    arrAllMakingItem [i].grade.Equals ("R") ||
						    arrAllMakingItem [i].grade.Equals ("U")) {
							
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				}
			} else if (blackSmith.main.rank_lv >= 3) {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("armor")) {
						if (arrAllMakingItem [i].grade.Equals ("N") ||
						    arrAllMakingItem [i].grade.Equals ("R")) {
							
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				}
			} else {
				for (int i=0; i< arrAllMakingItem.Count; i++) {
					if (arrAllMakingItem [i].type.Equals ("armor")) {
						if (arrAllMakingItem [i].grade.Equals ("N")) {
							arrAllMakingItem [i].g.transform.parent = grid.transform;
						}
					}
				}
			}
		} else if (_sender.name.Equals("btnInventoryWeapon") && _sender.value && gameObject.activeSelf) {
			for (int i=0; i<arrMyWeapon.Count; i++) {
				arrMyWeapon[i].g.transform.parent = grid.transform;
			}
		} else if (_sender.name.Equals("btnInventoryArmor") && _sender.value && gameObject.activeSelf) {
			for (int i=0; i<arrMyArmor.Count; i++) {
				arrMyArmor[i].g.transform.parent = grid.transform;
			}
		}
		
		// Same padding as in BasicSetting, done only while this object is active.
		if (gameObject.activeSelf) {
			int refreshSize = grid.transform.childCount;
			if (grid.transform.childCount > 20) {
				int num = grid.transform.childCount % 5;
				if (num == 1) num = 4;
				else if (num == 2) num = 3;
				else if (num == 3) num = 2;
				else if (num == 4) num = 1;
				int repeat = refreshSize + num - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			} else {
				int repeat = 20 - refreshSize;
				for (int i=0; i<repeat; i++) {
					arrBlankItem [i].transform.parent = grid.transform;
				}
			}
		}
		
		grid.Reposition ();
		grid.gameObject.SetActive (false);
		grid.gameObject.SetActive (true);
		blackSmith.isClick = false;
	}
		
	/// <summary>
	/// Creates one slot per recipe in user.bsAllMaking, parked under goBlank; nothing is created
	/// when the list is null.
	/// </summary>
	private void Create_AllMakingItem() {
		if (user.bsAllMaking != null) {
			GameObject prefabItem = Resources.Load("Prefabs/Smith_Item", typeof(GameObject)) as GameObject;
			for (int i=0; i<user.bsAllMaking.Count; i++) {
				GameObject go = Instantiate (prefabItem, Vector3.zero, Quaternion.identity) as GameObject;
				go.transform.parent = goBlank.transform;
				go.transform.localScale = Vector3.one;
				
				// The Smith_Item prefab is expected to have the icon, the check mark and the
				// rating sprite as children 1, 2 and 3.
				UISprite spIcon = go.transform.GetChild (1).GetComponent<UISprite>();
				UISprite spCheck = go.transform.GetChild (2).GetComponent<UISprite>();
				UISprite spRating = go.transform.GetChild (3).GetComponent<UISprite>();
				
				spCheck.gameObject.SetActive (false);
				// A type other than weapon or armor keeps the prefab's own atlas for the icon.
				if (user.bsAllMaking[i]["type"].Value.Equals ("weapon")) {
					spIcon.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;
				}
				else if (user.bsAllMaking[i]["type"].Value.Equals ("armor")) {
					spIcon.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
				}
				spIcon.spriteName = user.bsAllMaking[i]["code"].Value;
				// Ratings "0" to "3" become the letters N, R, U and L; any other value leaves the
				// prefab's rating sprite name, and that name becomes the grade below.
				if (user.bsAllMaking[i]["rating"].Value.Equals("0")) spRating.spriteName = "N";
				else if (user.bsAllMaking[i]["rating"].Value.Equals("1")) spRating.spriteName = "R";
				else if (user.bsAllMaking[i]["rating"].Value.Equals("2")) spRating.spriteName = "U";
				else if (user.bsAllMaking[i]["rating"].Value.Equals("3")) spRating.spriteName = "L";
				// The click passes this slot's check-mark object and its own JSON node to
				// BtnItemSelect.
				AddClickEvent (go, this, "BtnItemSelect", spCheck.gameObject, user.bsAllMaking[i]);
				
				stMaking st = new stMaking();
				st.g = go;
				// The grade is read back from the sprite name, so the rank filters compare against
				// the same letter the player sees.
				st.grade = spRating.spriteName;
				st.type = user.bsAllMaking[i]["type"].Value;
				arrAllMakingItem.Add(st);
			}
		}
	}
		
	/// <summary>
	/// Creates a slot for each entry of user.userData whose type is "weapon"; other entries are
	/// skipped here and handled by Create_MyArmor.
	/// </summary>
	private void Create_MyWeapon() {
		if (user.userData != null) {
			GameObject prefabItem = Resources.Load("Prefabs/Smith_Item", typeof(GameObject)) as GameObject;
			for (int i=0; i<user.userData.Count; i++) {
				if (!user.userData[i]["type"].Value.Equals ("weapon")) continue;
				GameObject go = Instantiate (prefabItem, Vector3.zero, Quaternion.identity) as GameObject;
				go.transform.parent = goBlank.transform;
				go.transform.localScale = Vector3.one;
				
				UISprite spIcon = go.transform.GetChild (1).GetComponent<UISprite>();
				UISprite spCheck = go.transform.GetChild (2).GetComponent<UISprite>();
				UISprite spRating = go.transform.GetChild (3).GetComponent<UISprite>();
				
				spCheck.gameObject.SetActive (false);
				spIcon.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;
				spIcon.spriteName = user.userData[i]["code"].Value;
				if (user.userData[i]["rating"].Value.Equals("0")) spRating.spriteName = "N";
				else if (user.userData[i]["rating"].Value.Equals("1")) spRating.spriteName = "R";
				else if (user.userData[i]["rating"].Value.Equals("2")) spRating.spriteName = "U";
				else if (user.userData[i]["rating"].Value.Equals("3")) spRating.spriteName = "L";
				AddClickEvent (go, this, "BtnItemSelect", spCheck.gameObject, user.userData[i]);
				
				stWeapon st = new stWeapon();
				st.g = go;
				// Attack stats are kept as floats from the JSON so Inventory_Reset can match this
				// slot later.
				st.min = user.userData[i]["MinAtk"].AsFloat;
				st.max = user.userData[i]["MaxAtk"].AsFloat;
				arrMyWeapon.Add(st);
			}
		}
	}

	/// <summary>
	/// Same as Create_MyWeapon for entries whose type is "armor", using the armor atlas and keeping
	/// armor and health as the lookup key.
	/// </summary>
	private void Create_MyArmor() {
		if (user.userData != null) {
			GameObject prefabItem = Resources.Load("Prefabs/Smith_Item", typeof(GameObject)) as GameObject;
			for (int i=0; i<user.userData.Count; i++) {
				if (!user.userData[i]["type"].Value.Equals ("armor")) continue;
				GameObject go = Instantiate (prefabItem, Vector3.zero, Quaternion.identity) as GameObject;
				go.transform.parent = goBlank.transform;
				go.transform.localScale = Vector3.one;
				
				UISprite spIcon = go.transform.GetChild (1).GetComponent<UISprite>();
				UISprite spCheck = go.transform.GetChild (2).GetComponent<UISprite>();
				UISprite spRating = go.transform.GetChild (3).GetComponent<UISprite>();
				
				spCheck.gameObject.SetActive (false);
				spIcon.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
				spIcon.spriteName = user.userData[i]["code"].Value;
				if (user.userData[i]["rating"].Value.Equals("0")) spRating.spriteName = "N";
				else if (user.userData[i]["rating"].Value.Equals("1")) spRating.spriteName = "R";
				else if (user.userData[i]["rating"].Value.Equals("2")) spRating.spriteName = "U";
				else if (user.userData[i]["rating"].Value.Equals("3")) spRating.spriteName = "L";
				AddClickEvent (go, this, "BtnItemSelect", spCheck.gameObject, user.userData[i]);
				
				stArmor st = new stArmor();
				st.g = go;
				st.armor = user.userData[i]["armor"].AsFloat;
				st.health = user.userData[i]["health"].AsFloat;
				arrMyArmor.Add(st);
			}
		}
	}
		
	/// <summary>
	/// Creates the 20 placeholder slots used for padding.
	/// </summary>
	private void Create_BlankItem() {
		GameObject prefabItem = Resources.Load("Prefabs/Smith_Item", typeof(GameObject)) as GameObject;
		// 20 is the largest number of blanks the padding can ask for, reached when the grid has no
		// real slots.
		for (int i=0; i<20; i++) {
			GameObject go = Instantiate (prefabItem, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.parent = goBlank.transform;
			go.transform.localScale = Vector3.one;
			// With the collider off and the icon, check and rating hidden, a blank shows only the
			// empty slot frame and takes no clicks.
			go.GetComponent<BoxCollider2D>().enabled = false;
			go.transform.GetChild(1).gameObject.SetActive(false);
			go.transform.GetChild(2).gameObject.SetActive(false);
			go.transform.GetChild(3).gameObject.SetActive(false);
			arrBlankItem.Add (go);
		}
	}
		
	/// <summary>
	/// Adds a newly obtained item as an owned slot, parked under goBlank; it appears in the grid
	/// only after a tab handler or Inventory_Reset moves its list back in.
	/// </summary>
	public void Create_AddItem(JSONNode _node) {
		GameObject prefabItem = Resources.Load("Prefabs/Smith_Item", typeof(GameObject)) as GameObject;
		GameObject go = Instantiate (prefabItem, Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.parent = goBlank.transform;
		go.transform.localScale = Vector3.one;
		
		UISprite spIcon = go.transform.GetChild(1).GetComponent<UISprite>();
		UISprite spCheck = go.transform.GetChild(2).GetComponent<UISprite>();
		UISprite spRating = go.transform.GetChild(3).GetComponent<UISprite>();
		
		spCheck.gameObject.SetActive(false);
		// The item type is taken from the text before the first underscore of its code; a code
		// with no underscore is compared whole.
		string[] codeSplit = _node["code"].Value.Split('_');
		if (codeSplit[0].Equals ("weapon")) {
			spIcon.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;
		}
		else if (codeSplit[0].Equals ("armor")) {
			spIcon.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
		}
		spIcon.spriteName = _node["code"].Value;
		if (_node["rating"].Value.Equals("0")) spRating.spriteName = "N";
		else if (_node["rating"].Value.Equals("1")) spRating.spriteName = "R";
		else if (_node["rating"].Value.Equals("2")) spRating.spriteName = "U";
		else if (_node["rating"].Value.Equals("3")) spRating.spriteName = "L";
		AddClickEvent (go, this, "BtnItemSelect", spCheck.gameObject, _node);

		// A code whose prefix is neither weapon nor armor is added to neither list, so no tab
		// handler ever moves its slot.
		if (codeSplit [0].Equals ("weapon")) {
			stWeapon st = new stWeapon();
			st.g = go;
			st.min = _node["MinAtk"].AsFloat;
			st.max = _node["MaxAtk"].AsFloat;
			arrMyWeapon.Add(st);
		} else if (codeSplit [0].Equals ("armor")) {
			stArmor st = new stArmor();
			st.g = go;
			st.health = _node["health"].AsFloat;
			st.armor = _node["armor"].AsFloat;
			arrMyArmor.Add(st);
		}
	}
		
	/// <summary>
	/// Click handler for a slot, reached only through the delegate built in AddClickEvent. It
	/// selects the slot, moving the check mark from any earlier selection, and shows its node in
	/// the info panel.
	/// </summary>
	private void BtnItemSelect(GameObject _checked, JSONNode _node) {
		// The shared isClick flag drops clicks that arrive while another action is in progress;
		// the path that shows the info panel leaves it true.
		if (blackSmith.isClick) return;
		blackSmith.isClick = true;
		// Clicking the selected slot again closes the panel but keeps the check mark and the
		// selection.
		if (select_checked == _checked) {
			blackSmith.info.Close ();
			blackSmith.isClick = false;
			return;
		} else if (select_checked != null) {
			select_checked.SetActive (false);
		}
		select_checked = _checked;
		select_checked.SetActive (true);
		// tagType must already be set by BtnTypeTag; the three names give the modes Making,
		// Smelting and Decomposition_Sell.
		if (tagType.Equals ("btnMaking_Off")) {
			blackSmith.info.Show ("Making", _node);
		} else if (tagType.Equals ("btnSmelting_Off")) {
			blackSmith.info.Show ("Smelting", _node);
		} else if (tagType.Equals ("btnInventory_Off")) {
			blackSmith.info.Show ("Decomposition_Sell", _node);
		}
	}
	
	/// <summary>
	/// Attaches a click trigger that calls _funcName on _funcTarget with two fixed arguments. The
	/// target method must therefore take exactly two parameters, given in this order.
	/// </summary>
	private void AddClickEvent (GameObject _gameObject, MonoBehaviour _funcTarget, string _funcName, object _param_1, object _param_2) {
		UIEventTrigger trigger = _gameObject.AddComponent<UIEventTrigger>();
		EventDelegate readyFunc = new EventDelegate(_funcTarget, _funcName);
		// The values are stored in the delegate's parameter slots now and passed to the method on
		// every click.
		readyFunc.parameters[0].value = _param_1;
		readyFunc.parameters[1].value = _param_2;
		// Set replaces whatever onClick already holds, so calling this twice on one object keeps
		// only the latest delegate.
		EventDelegate.Set(trigger.onClick, readyFunc);
	}

	/// <summary>
	/// Hiding the check mark and clearing the selection means the screen opens with no slot
	/// selected the next time it is enabled.
	/// </summary>
	void OnDisable() {
		if (select_checked != null) select_checked.SetActive (false);
		select_checked = null;
	}
}
