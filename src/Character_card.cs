/*
 * Builds the character card grid for the character screen. Set_Char_List clears the grid and
 * refills twelve lists from the player's inventory and the character catalogue: owned characters
 * ordered by rarity and by level, each in all, defender, attacker and supporter variants, plus the
 * catalogue entries the player lacks. Arrangement_Crid then instantiates one prefab per entry,
 * with owned cards first and clickable and unowned ones after, greyed and inert. Character codes
 * are underscore-separated: field 1 is read as a number, field 2 as class letter D, A or S, and
 * field 3 as rarity N, R, U or L.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character_card : MonoBehaviour 
{
	CharaterSceneManger _charMgr;

	/// <summary>
	/// Card prefab. It must carry SubEventTrigger and CharacterItemCtrl components, which are
	/// fetched on every instance.
	/// </summary>
	[SerializeField] GameObject Card_CharPrefab;
	/// <summary>
	/// Owned characters ordered by rarity tier L, U, R, then N, filled by set_rating.
	/// </summary>
	public List<Inventory_class.character> rating_ALL = new List<Inventory_class.character>();
	public List<Inventory_class.character> rating_Defender = new List<Inventory_class.character>();
	public List<Inventory_class.character> rating_Attacker = new List<Inventory_class.character>();
	public List<Inventory_class.character> rating_Supporter = new List<Inventory_class.character>();

	/// <summary>
	/// Owned characters ordered by descending level, filled by set_Level.
	/// </summary>
	public List<Inventory_class.character> Level_ALL = new List<Inventory_class.character>();
	public List<Inventory_class.character> Level_Defender = new List<Inventory_class.character>();
	public List<Inventory_class.character> Level_Attacker = new List<Inventory_class.character>();
	public List<Inventory_class.character> Level_Supporter = new List<Inventory_class.character>();

	/// <summary>
	/// Catalogue characters not in the inventory, each a new entry with lv 0 so that Set_Crid draws
	/// it blacked out.
	/// </summary>
	public List<Inventory_class.character> Not_Charcter_ALL = new List<Inventory_class.character>();
	public List<Inventory_class.character> Not_Charcter_Defender = new List<Inventory_class.character>();
	public List<Inventory_class.character> Not_Charcter_Attacker = new List<Inventory_class.character>();
	public List<Inventory_class.character> Not_Charcter_Supporter = new List<Inventory_class.character>();


	public void Init(CharaterSceneManger _mgr)
	{
		_charMgr = _mgr;
		StartCoroutine (Set_Grid_List());		
	}

	/// <summary>
	/// Arrangement_Crid is started without waiting, but it runs up to its only yield at the end
	/// before StartCoroutine returns. The grid is therefore already filled when the main camera is
	/// enabled.
	/// </summary>
	IEnumerator Set_Grid_List()
	{
		yield return StartCoroutine (Set_Char_List());
		StartCoroutine (Arrangement_Crid (rating_ALL, Not_Charcter_ALL));
		_charMgr.main_cam.SetActive (true);
	}

	/// <summary>
	/// Creates one card per entry under Card_Grid. The first my_char.Count iterations take owned
	/// characters and bind taps to Character_Card_Click_But; the rest take not_char entries in
	/// order with the trigger disabled. For 3 owned and 5 unowned, i 0 to 2 use my_char[0..2] and i
	/// 3 to 7 use not_char[0..4]. The grid should be emptied first, as Set_Char_List does, or new
	/// cards are added beside the old ones.
	/// </summary>
	public IEnumerator Arrangement_Crid(List<Inventory_class.character> my_char, List<Inventory_class.character> not_char)
	{		
		int my_Char_count = 0;
		int not_Char_count = 0;

		int Max_List_Count = my_char.Count + not_char.Count;
		EventDelegate e1_Ti = new EventDelegate ();

		for (int i = 0; i < Max_List_Count; i++)
		{
			GameObject g = (GameObject)Instantiate (Card_CharPrefab);
			// Setting transform.parent keeps the world position, so Set_Crid afterwards resets the
			// local scale and position to fit the grid.
			g.transform.parent = _charMgr.Card_Grid.transform;

			if(my_char.Count>i)
			{
				e1_Ti = new EventDelegate ();
				g.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
				e1_Ti.Set(_charMgr._char_but.GetComponent<Character_Button>(),"Character_Card_Click_But");
				e1_Ti.parameters[0].obj = g;
				g.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e1_Ti);
				
				Set_Crid(g,my_char[my_Char_count].lv,my_char[my_Char_count].code);
				my_Char_count++;
			}
			else
			{
				// Unowned cards get no tap handler, so they can never become click_Char.
				g.GetComponent<SubEventTrigger>().enabled = false;
				Set_Crid(g,not_char[not_Char_count].lv,not_char[not_Char_count].code);
				not_Char_count++;
			}
		}
		
		
		// Enabling UIGrid lets NGUI lay out the new children, and the scroll view on the grid's
		// parent is reset to its start.
		_charMgr.Card_Grid.GetComponent<UIGrid> ().enabled = true;
		_charMgr.Card_Grid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		yield return null;
	}
	
	/// <summary>
	/// Linear search of the inventory by code. set_notChar calls it once per catalogue entry.
	/// </summary>
	bool My_Char_Check(string code)
	{
		for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
		{
			if(BeginsData.Instance._inventorData._character[i].code == code)
				return true;
		}		
		return false;
	}

	/// <summary>
	/// Maps a code to the card visuals. For a code whose fields 1 to 3 are 12, A and R, this gives
	/// type dps_, frame card_rare, image card_character_12b, and _num 1 because 12 is above 10 (10
	/// or less gives 0). Field 1 must parse as an int, or int.Parse throws.
	/// </summary>
	void Set_Crid(GameObject g,int lv,string code)
	{
		string rating = code.Split('_')[3];
		string charIntype = code.Split('_')[2];
		string image = "card_character_"+code.Split('_')[1];
		
		string _typestr =string.Empty ;
		string _ratingstr=string.Empty ;
		int _num = 0;

		bool isBLack = false;

		// Level 0 marks an unowned character, which is displayed as LV.1 and blacked out.
		if (lv > 0) {
			isBLack = false;		
		} else {
			lv = 1;
			isBLack = true;		
		}

		// An unknown class or rarity letter leaves its string empty and the image without a suffix
		// letter.
		switch(charIntype)
		{
		case "A":_typestr = "dps_";break;
		case "S":_typestr = "healer_";break;
		case "D":_typestr = "tank_";break;
		}
		
		switch(rating)
		{
		case "N":_ratingstr ="card_normal";image+="a";break;
		case "R":_ratingstr ="card_rare";image+="b";break;
		case "U":_ratingstr ="card_hero";image+="c";break;
		case "L":_ratingstr ="card_legend";image+="d";break;
		}
		
		if (int.Parse(code.Split('_')[1]) <= 10) {
			_num = 0;			
		} else {
			_num = 1;			
		}
		

		g.GetComponent<CharacterItemCtrl>().Init("LV."+lv.ToString(),_typestr,_ratingstr,_num,image,Get_Code_to_Name(code),code);
		g.GetComponent<CharacterItemCtrl>().SetBlack (isBLack);
		g.transform.localScale = Vector3.one;
		g.transform.localPosition = Vector3.one;
	}

	/// <summary>
	/// Looks up the display name in the catalogue and returns null when the code is not listed.
	/// </summary>
	string Get_Code_to_Name(string code)
	{
		for(int i =0; i < CharacterData.Instance._character_ability.Count;i++)
		{
			if(CharacterData.Instance._character_ability[i].code == code)
				return CharacterData.Instance._character_ability[i].name;		
		}
		return null;
	}

	/// <summary>
	/// Destroys the existing cards and clears all twelve lists, then fills them in order: unowned,
	/// by rarity, by level. Each Input_List resumes only on the next frame, so a full refresh spans
	/// several frames, during which the tab handlers' but_click guard blocks overlapping refreshes.
	/// </summary>
	public IEnumerator Set_Char_List()
	{
		if (!_charMgr.Card_Grid.transform.childCount.Equals (0)) {
			Destroy_Childeren(_charMgr.Card_Grid);
		}

		List_All_Clear ();
				
		yield return StartCoroutine (set_notChar ());
		yield return StartCoroutine (set_rating ());
		yield return StartCoroutine (set_Level ());		
	}

	/// <summary>
	/// GetComponentsInChildren also returns the object's own transform, which is skipped so the
	/// grid itself survives. This overload does not return inactive children, and nested objects
	/// are destroyed along with their cards.
	/// </summary>
	void Destroy_Childeren(GameObject g)
	{
		Transform[] _child = g.GetComponentsInChildren<Transform>();
		
		if (_child != null) {
			for (int i = 0; i < _child.Length; i++) {
				if (_child[i] != g.transform) {
					Destroy (_child[i].gameObject);
				}
			}
		}
	}

	void List_All_Clear()
	{
		rating_ALL.Clear();
		rating_Defender.Clear();
		rating_Attacker.Clear();
		rating_Supporter.Clear();
		
		Level_ALL.Clear();
		Level_Defender.Clear();
		Level_Attacker.Clear();
		Level_Supporter.Clear();
		
		Not_Charcter_ALL.Clear();
		Not_Charcter_Defender.Clear();
		Not_Charcter_Attacker.Clear();
		Not_Charcter_Supporter.Clear();
	}

	/// <summary>
	/// Sorts each owned character into sixteen temporary lists by rarity and class, then appends
	/// each class's lists in the order L, U, R, N. Within one rarity the inventory's current order
	/// is kept, which an earlier set_Level may already have sorted by level. A character with an
	/// unrecognised rarity letter enters no rating list, and one with an unrecognised class appears
	/// only in rating_ALL.
	/// </summary>
	IEnumerator set_rating()
	{
		List<Inventory_class.character> temp_All_N = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_All_R = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_All_U = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_All_L = new List<Inventory_class.character> ();
		
		List<Inventory_class.character> temp_Defender_N = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Defender_R = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Defender_U = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Defender_L = new List<Inventory_class.character> ();
		
		List<Inventory_class.character> temp_Attacker_N = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Attacker_R = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Attacker_U = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Attacker_L = new List<Inventory_class.character> ();
		
		List<Inventory_class.character> temp_Supporter_N = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Supporter_R = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Supporter_U = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Supporter_L = new List<Inventory_class.character> ();

		for(int i = 0;i<BeginsData.Instance._inventorData._character.Count;i++)
		{
			string[] _temp = BeginsData.Instance._inventorData._character[i].code.Split('_');
			
			if(_temp[3] =="N")
			{
				temp_All_N.Add(BeginsData.Instance._inventorData._character[i]);
				
				if(_temp[2] =="D")
					temp_Defender_N.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="A")
					temp_Attacker_N.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="S")
					temp_Supporter_N.Add(BeginsData.Instance._inventorData._character[i]);
			}
			else if(_temp[3] =="R")
			{
				temp_All_R.Add(BeginsData.Instance._inventorData._character[i]);
				
				if(_temp[2] =="D")
					temp_Defender_R.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="A")
					temp_Attacker_R.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="S")
					temp_Supporter_R.Add(BeginsData.Instance._inventorData._character[i]);
			}
			else if(_temp[3] =="U")
			{
				temp_All_U.Add(BeginsData.Instance._inventorData._character[i]);
				
				if(_temp[2] =="D")
					temp_Defender_U.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="A")
					temp_Attacker_U.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="S")
					temp_Supporter_U.Add(BeginsData.Instance._inventorData._character[i]);
			}
			else if(_temp[3] =="L")
			{
				temp_All_L.Add(BeginsData.Instance._inventorData._character[i]);
				
				if(_temp[2] =="D")
					temp_Defender_L.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="A")
					temp_Attacker_L.Add(BeginsData.Instance._inventorData._character[i]);
				else if(_temp[2] =="S")
					temp_Supporter_L.Add(BeginsData.Instance._inventorData._character[i]);
			}
		}		
		yield return StartCoroutine (set_Input_List (rating_ALL,temp_All_N,temp_All_R,temp_All_U,temp_All_L));
		yield return StartCoroutine (set_Input_List (rating_Defender,temp_Defender_N,temp_Defender_R,temp_Defender_U,temp_Defender_L));
		yield return StartCoroutine (set_Input_List (rating_Attacker,temp_Attacker_N,temp_Attacker_R,temp_Attacker_U,temp_Attacker_L));
		yield return StartCoroutine (set_Input_List (rating_Supporter,temp_Supporter_N,temp_Supporter_R,temp_Supporter_U,temp_Supporter_L));
		
	}
	/// <summary>
	/// Fills the Level_ lists with owned characters from highest to lowest level, split by class
	/// letter as in set_rating.
	/// </summary>
	IEnumerator set_Level()
	{
		List<Inventory_class.character> temp_All= new List<Inventory_class.character> ();
		
		List<Inventory_class.character> temp_Defender = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Attacker = new List<Inventory_class.character> ();
		List<Inventory_class.character> temp_Supporter = new List<Inventory_class.character> ();
		
		// temp_All is the inventory list itself, not a copy, so the sort reorders BeginsData's
		// character list for all its readers. For the same reason, the indexing of the inventory
		// by i below reads the same sorted entries as temp_All.
		temp_All = BeginsData.Instance._inventorData._character;
		// The comparer orders by descending level. List.Sort is not stable, so characters of equal
		// level can come out in any order.
		temp_All.Sort((Inventory_class.character a, Inventory_class.character b) => {
			
			if (a.lv > b.lv) {    
				return -1;
			}
			
			if (a.lv < b.lv) {    
				return 1;
			}
			return 0;
		});
		
		for(int i = 0;i<temp_All.Count;i++)
		{			
			string[] _temp = temp_All[i].code.Split('_');
			
			if(_temp[2] =="D")
				temp_Defender.Add(BeginsData.Instance._inventorData._character[i]);
			else if(_temp[2] =="A")
				temp_Attacker.Add(BeginsData.Instance._inventorData._character[i]);
			else if(_temp[2] =="S")
				temp_Supporter.Add(BeginsData.Instance._inventorData._character[i]);
		}
		
		yield return StartCoroutine (Input_List (temp_All,Level_ALL));
		yield return StartCoroutine (Input_List (temp_Defender,Level_Defender));
		yield return StartCoroutine (Input_List (temp_Attacker,Level_Attacker));
		yield return StartCoroutine (Input_List (temp_Supporter,Level_Supporter));		
	}
	/// <summary>
	/// Adds one lv 0 entry per catalogue character whose code is absent from the inventory, both to
	/// the all list and to its class list. The entries are new objects, not inventory records, so
	/// the inventory is not changed here.
	/// </summary>
	IEnumerator set_notChar()
	{

		for(int i =0; i < CharacterData.Instance._character_ability.Count;i++)
		{
			
			if(!My_Char_Check(CharacterData.Instance._character_ability[i].code))
			{
				Inventory_class.character _temp = new Inventory_class.character();
				_temp.code = CharacterData.Instance._character_ability[i].code;
				_temp.lv = 0;
				
				Not_Charcter_ALL.Add(_temp);
				
				if(_temp.code.Split('_')[2] =="D")
					Not_Charcter_Defender.Add(_temp);
				else if(_temp.code.Split('_')[2] =="A")
					Not_Charcter_Attacker.Add(_temp);
				else if(_temp.code.Split('_')[2] =="S")
					Not_Charcter_Supporter.Add(_temp);
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Appends the rarity lists highest tier first (L, then U, R and N), so each rating list starts
	/// with the rarest cards.
	/// </summary>
	IEnumerator set_Input_List(List<Inventory_class.character> save_List, List<Inventory_class.character> N, List<Inventory_class.character> R, List<Inventory_class.character> U, List<Inventory_class.character> L)
	{
		yield return StartCoroutine (Input_List (L,save_List));
		yield return StartCoroutine (Input_List (U,save_List));
		yield return StartCoroutine (Input_List (R,save_List));
		yield return StartCoroutine (Input_List (N,save_List));
	}
	/// <summary>
	/// Appends in_List to save_List in order. yield return true resumes on the next frame, just as
	/// yield return null does.
	/// </summary>
	IEnumerator Input_List(List<Inventory_class.character> in_List , List<Inventory_class.character> save_List)
	{
		for(int i =0;i < in_List.Count ;i++)
		{
			save_List.Add(in_List[i]);
		}
		yield return true;
	}
}
