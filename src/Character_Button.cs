/*
 * Handles taps on the character screen. Init takes the scene manager and wires NGUI EventDelegates
 * on the four class tabs, two card-action buttons and three inventory buttons, so each one calls a
 * public method here by name. Tab handlers rebuild the card grid through the manager's
 * Character_card component, and but_click lets only one rebuild run at a time. Card and item taps
 * keep a single selection in click_Char and click_Item, which the detail, dismantle, leader and
 * equip actions read. Dismantling and equipping go through a confirm popup that calls back into
 * Gain_Summoner or Item_add.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character_Button : MonoBehaviour 
{
	/// <summary>
	/// Scene manager passed to Init. Every handler dereferences it, so Init must run before any
	/// button can fire.
	/// </summary>
	CharaterSceneManger _charMgr;

	/// <summary>
	/// The currently selected character card and item objects, or null when nothing is selected.
	/// Each selection is marked by turning on the object's "choice" child.
	/// </summary>
	public GameObject click_Char,click_Item;

	/// <summary>
	/// Weapon tab, armor tab and equip button, in that order. Set_Top_But_Event indexes 0 to 2, so
	/// the array needs at least three entries.
	/// </summary>
	public GameObject[] TopList;
	/// <summary>
	/// True while a tab rebuild coroutine is running, and tab handlers return early while it is
	/// set.
	/// </summary>
	bool but_click;

	public void Init(CharaterSceneManger _mgr)
	{
		_charMgr = _mgr;

		Set_Top_But_Event ();
	}

	void Set_Top_But_Event()
	{

		// Starts with Top1 highlighted as the selected tab and the other three shown off.
		_charMgr.Top1.spriteName = "tep_on";
		_charMgr.Top2.spriteName = "tep_off";
		_charMgr.Top3.spriteName = "tep_off";
		_charMgr.Top4.spriteName = "tep_off";
		//전체캐릭터
		_charMgr.Top1.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		// Each delegate list is cleared before adding, so calling Init again replaces the handler
		// instead of stacking a second one. The delegate is resolved by the method name string, so
		// renaming a handler without updating its string breaks the button. parameters[0].obj
		// passes the tab object itself as the GameObject argument.
		EventDelegate e1_Ti=new EventDelegate();
		e1_Ti.Set(GetComponent<Character_Button>(),"But_ALL");
		e1_Ti.parameters[0].obj = _charMgr.Top1.gameObject;
		_charMgr.Top1.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e1_Ti);
		//전사
		_charMgr.Top2.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e4_Ti=new EventDelegate();
		e4_Ti.Set(GetComponent<Character_Button>(),"But_Defender");
		e4_Ti.parameters[0].obj = _charMgr.Top2.gameObject;
		_charMgr.Top2.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e4_Ti);
		
		_charMgr.Top3.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e3_Ti=new EventDelegate();
		e3_Ti.Set(GetComponent<Character_Button>(),"But_Attackerr");
		e3_Ti.parameters[0].obj = _charMgr.Top3.gameObject;
		_charMgr.Top3.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e3_Ti);
		
		_charMgr.Top4.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e2_Ti=new EventDelegate();
		e2_Ti.Set(GetComponent<Character_Button>(),"But_Supporter");
		e2_Ti.parameters[0].obj = _charMgr.Top4.gameObject;
		_charMgr.Top4.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e2_Ti);


		//상세보기
		_charMgr.Bottom_but1.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		// The detail and dismantle methods take no arguments, so no parameter is assigned for
		// them.
		EventDelegate e5_Ti=new EventDelegate();
		e5_Ti.Set(GetComponent<Character_Button>(),"Character_Card_Information_But");
		_charMgr.Bottom_but1.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e5_Ti);
		//분해
		_charMgr.Bottom_but2.GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e6_Ti=new EventDelegate();
		e6_Ti.Set(GetComponent<Character_Button>(),"Character_Card_Disintegration_But");
		_charMgr.Bottom_but2.GetComponent<SubEventTrigger>().onButtonDelegate.Add(e6_Ti);

		//무기
		TopList[0].GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e7_Ti=new EventDelegate();
		e7_Ti.Set(GetComponent<Character_Button>(),"Item_Weapon_But");
		e7_Ti.parameters[0].obj = TopList[0];
		TopList[0].GetComponent<SubEventTrigger>().onButtonDelegate.Add(e7_Ti);
		//방어구
		TopList[1].GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e8_Ti=new EventDelegate();
		e8_Ti.Set(GetComponent<Character_Button>(),"Item_Armor_But");
		e8_Ti.parameters[0].obj = TopList[1].gameObject;
		TopList[1].GetComponent<SubEventTrigger>().onButtonDelegate.Add(e8_Ti);
		//장착하기
		TopList[2].GetComponent<SubEventTrigger>().onButtonDelegate.Clear();
		EventDelegate e9_Ti=new EventDelegate();
		// Equip takes no argument and only opens a confirm popup when an item is selected.
		e9_Ti.Set(GetComponent<Character_Button>(),"Item_Add_But");
		TopList[2].GetComponent<SubEventTrigger>().onButtonDelegate.Add(e9_Ti);
	}
	/// <summary>
	/// Drops taps while any tab rebuild is running. The pressed tab's collider is also switched
	/// off, and only the coroutine switches it back on once the rebuild ends.
	/// </summary>
	public void But_ALL(GameObject g)
	{
		if (but_click)
			return;
		but_click = true;
		g.GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(_But_ALL(g));		
	}
	/// <summary>
	/// Rebuilds the lists from inventory and catalogue, then fills the grid with owned cards in
	/// rarity order followed by unowned ones. In this handler the highlight moves to Top1 only
	/// after the rebuild finishes.
	/// </summary>
	IEnumerator _But_ALL(GameObject g)
	{
		yield return StartCoroutine (_charMgr._char_card.Set_Char_List());
		yield return StartCoroutine (_charMgr._char_card.Arrangement_Crid (_charMgr._char_card.rating_ALL, _charMgr._char_card.Not_Charcter_ALL));
		but_click = false;
		g.GetComponent<BoxCollider2D>().enabled = true;

		_charMgr.Top1.spriteName = "tep_on";
		_charMgr.Top2.spriteName = "tep_off";
		_charMgr.Top3.spriteName = "tep_off";
		_charMgr.Top4.spriteName = "tep_off";
	}
	
	/// <summary>
	/// Uses the same guard as But_ALL, but the tab highlight changes at once while the rebuild
	/// continues in the coroutine.
	/// </summary>
	public void But_Defender(GameObject g)
	{
		if (but_click)
			return;
		but_click = true;
		g.GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(_But_Defender(g));
		
		_charMgr.Top1.spriteName = "tep_off";
		_charMgr.Top2.spriteName = "tep_on";
		_charMgr.Top3.spriteName = "tep_off";
		_charMgr.Top4.spriteName = "tep_off";
	}
	/// <summary>
	/// Uses the defender-only lists. Clearing but_click here is what lets the next tab tap through.
	/// </summary>
	IEnumerator _But_Defender(GameObject g)
	{
		yield return StartCoroutine (_charMgr._char_card.Set_Char_List());
		yield return StartCoroutine (_charMgr._char_card.Arrangement_Crid (_charMgr._char_card.rating_Defender, _charMgr._char_card.Not_Charcter_Defender));
		but_click = false;
		
		g.GetComponent<BoxCollider2D>().enabled = true;
	}
	public void But_Attackerr(GameObject g)
	{
		if (but_click)
			return;
		but_click = true;
		g.GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(_But_Attackerr(g));
		
		_charMgr.Top1.spriteName = "tep_off";
		_charMgr.Top2.spriteName = "tep_off";
		_charMgr.Top3.spriteName = "tep_on";
		_charMgr.Top4.spriteName = "tep_off";
	}
	/// <summary>
	/// Attacker variant of the rebuild, using the attacker rating and unowned lists.
	/// </summary>
	IEnumerator _But_Attackerr(GameObject g)
	{
		yield return StartCoroutine (_charMgr._char_card.Set_Char_List());
		yield return StartCoroutine (_charMgr._char_card.Arrangement_Crid (_charMgr._char_card.rating_Attacker, _charMgr._char_card.Not_Charcter_Attacker));
		but_click = false;
		
		g.GetComponent<BoxCollider2D>().enabled = true;
	}

	public void But_Supporter(GameObject g)
	{
		if (but_click)
			return;
		but_click = true;
		g.GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(_But_Supporter(g));
		
		_charMgr.Top1.spriteName = "tep_off";
		_charMgr.Top2.spriteName = "tep_off";
		_charMgr.Top3.spriteName = "tep_off";
		_charMgr.Top4.spriteName = "tep_on";
	}
	/// <summary>
	/// Supporter variant of the rebuild, using the supporter rating and unowned lists.
	/// </summary>
	IEnumerator _But_Supporter(GameObject g)
	{
		yield return StartCoroutine (_charMgr._char_card.Set_Char_List());
		yield return StartCoroutine (_charMgr._char_card.Arrangement_Crid (_charMgr._char_card.rating_Supporter, _charMgr._char_card.Not_Charcter_Supporter));
		but_click = false;
		
		g.GetComponent<BoxCollider2D>().enabled = true;
	}



	/// <summary>
	/// Toggles a single selection. Tapping the selected card deselects it, tapping while nothing is
	/// selected selects it, and tapping another card moves the "choice" marker from the old card to
	/// the new one. Only owned cards reach here, because Arrangement_Crid disables the trigger on
	/// unowned cards.
	/// </summary>
	public void Character_Card_Click_But(GameObject g)
	{
		if (click_Char == g)
		{
			g.transform.Find("choice").gameObject.SetActive(false);
			click_Char = null;
		}
		else if (click_Char == null)
		{
			g.transform.Find("choice").gameObject.SetActive(true);
			click_Char = g;
		}
		else
		{
			click_Char.transform.Find("choice").gameObject.SetActive(false);
			g.transform.Find("choice").gameObject.SetActive(true);
			click_Char = g;
		}
	}
	/// <summary>
	/// Shows the card panel and hides the detail and inventory panels. Each panel switcher here
	/// leaves exactly one of the three active.
	/// </summary>
	public void Character_Card_But()
	{
		_charMgr.Card.SetActive(true);
		_charMgr.Information.SetActive(false);
		_charMgr.Inventory.SetActive(false);
	}
	/// <summary>
	/// Needs a selected card. The detail view is keyed by the card's code, read from its Code_Label
	/// text.
	/// </summary>
	public void Character_Card_Information_But()
	{
		if (click_Char == null)
			return;
		
		_charMgr.Card.SetActive(false);
		_charMgr.Information.SetActive(true);
		_charMgr.Inventory.SetActive(false);
		_charMgr._char_info.Set_Info(click_Char.transform.Find("Code_Label").GetComponent<UILabel>().text);
	}
	/// <summary>
	/// Dismantles the selected card for summon stones after confirmation. The reward grows fourfold
	/// per rarity tier: N gives 10, R 40, U 160 and L 640, and any other letter leaves 0.
	/// </summary>
	public void Character_Card_Disintegration_But()
	{
		if (click_Char == null)
			return;

		string code = click_Char.transform.Find("Code_Label").GetComponent<UILabel> ().text;
		// Split('_')[3] needs at least four underscore-separated fields in the code, and that
		// field is taken as the rarity letter.
		string code_Rating = click_Char.transform.Find ("Code_Label").GetComponent<UILabel> ().text.Split ('_') [3];


		int _value = 0;
		
		if (code_Rating == "N")
			_value = 10;
		else if (code_Rating == "R")
			_value = 40;
		else if (code_Rating == "U")
			_value = 160;
		else if (code_Rating == "L")
			_value = 640;

		string s = null;
			
		// A character in any of the three party slots is refused with a type 2 popup. No confirm
		// action is registered, so nothing is dismantled.
		if(ServerData.party1 .Equals(code))
		{
			s ="진영에 배치되어있는 캐릭터는 분해할수 없습니다.";
			PopUpManager.Instance.ShowPopup(2,null,s,null,null,null,null);
		}
		else if(ServerData.party2 .Equals(code))
		{
			s ="진영에 배치되어있는 캐릭터는 분해할수 없습니다.";
			PopUpManager.Instance.ShowPopup(2,null,s,null,null,null,null);
		}
		else if(ServerData.party3 .Equals(code))
		{
			s ="진영에 배치되어있는 캐릭터는 분해할수 없습니다.";
			PopUpManager.Instance.ShowPopup(2,null,s,null,null,null,null);
		}
		else if(BeginsData.Instance._inventorData._character.Count.Equals(1))
		{
			// When the inventory holds exactly one character, the prompt adds a last-character
			// line; otherwise the same confirm flow follows.
			s="[ 캐릭터 카드 ]\n마지막 남은 캐릭터이며\n [ "+click_Char.transform.Find("char_name").GetComponent<UILabel>().text+" "+code_Rating.ToString()+" ]\n소환석 [ "+_value.ToString()+" ] 개를 \n획득할 수 있습니다. \n분해 하시겠습니까?";
			PopUpManager.Instance.ShowPopup(0,null,s,null,null,null,null);
			// Registers Gain_Summoner as the confirm callback, with the reward as its int
			// argument. The selection must still be set when the player confirms, because
			// Gain_Summoner reads click_Char.
			PopUpManager.Instance.TwoButOk_envent(GetComponent<Character_Button>(),"Gain_Summoner",_value);
		}
		else
		{
			s="[ 캐릭터 카드 ]\n [ "+click_Char.transform.Find("char_name").GetComponent<UILabel>().text+" "+code_Rating.ToString()+" ]\n소환석 [ "+_value.ToString()+" ] 개를 \n획득할 수 있습니다. \n분해 하시겠습니까?";
			PopUpManager.Instance.ShowPopup(0,null,s,null,null,null,null);
			PopUpManager.Instance.TwoButOk_envent(GetComponent<Character_Button>(),"Gain_Summoner",_value);
		}


	}
	/// <summary>
	/// Opens the inventory panel with the weapon list as the default view.
	/// </summary>
	public void Inventory_But()
	{
		_charMgr.Card.SetActive(false);
		_charMgr.Information.SetActive(false);
		_charMgr.Inventory.SetActive(true);

		StartCoroutine (_charMgr._char_inven.Arrangement_Item_Weapon (BeginsData.Instance._inventorData._weapon));
	}

	/// <summary>
	/// Clears the item selection before listing weapons, so the equip button does nothing until an
	/// item in the new list is picked.
	/// </summary>
	public void Item_Weapon_But(GameObject g)
	{
		click_Item = null;
		StartCoroutine (_charMgr._char_inven.Arrangement_Item_Weapon (BeginsData.Instance._inventorData._weapon));
	}
	public void Item_Armor_But(GameObject g)
	{
		click_Item = null;
		StartCoroutine (_charMgr._char_inven.Arrangement_Item_Armor (BeginsData.Instance._inventorData._armor));
	}
	/// <summary>
	/// Same three-case single-selection toggle as Character_Card_Click_But, applied to item cards.
	/// </summary>
	public void Item_Click_But(GameObject g)
	{
		if (click_Item == g)
		{
			g.transform.Find("choice").gameObject.SetActive(false);
			click_Item = null;
		}
		else if (click_Item == null)
		{
			g.transform.Find("choice").gameObject.SetActive(true);
			click_Item = g;
		}
		else
		{
			click_Item.transform.Find("choice").gameObject.SetActive(false);
			g.transform.Find("choice").gameObject.SetActive(true);
			click_Item = g;
		}
	}

	/// <summary>
	/// Asks for confirmation, and the popup's confirm calls Item_add by name.
	/// </summary>
	public void Item_Add_But()
	{
		if (click_Item == null)
			return;
		string s = "현재 장비를 장착하시겠습니까?";
		PopUpManager.Instance.ShowPopup(0,null,s,null,null,null,null);
		PopUpManager.Instance.TwoButOk_envent(GetComponent<Character_Button>(),"Item_add");
	}
	/// <summary>
	/// The item is identified by the sprite name of the selected card's Item child, which is passed
	/// to the inventory component's Item_Add.
	/// </summary>
	void Item_add(int nul)
	{
		_charMgr._char_inven.Item_Add(click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName);
	}
	/// <summary>
	/// Confirm callback for dismantling. It sends the selected card's code and the reward to the
	/// manager, then hides the marker and clears the selection.
	/// </summary>
	public void Gain_Summoner(int value)
	{
		string code = click_Char.transform.Find("Code_Label").GetComponent<UILabel>().text;

		_charMgr.Gain_Summoner (code,value);
		click_Char.transform.Find("choice").gameObject.SetActive(false);
		click_Char = null;
	}

	/// <summary>
	/// Makes the selected character the leader by its code, and does nothing with no selection.
	/// </summary>
	public void Star_But(GameObject g)
	{
		if (click_Char == null)
			return;
		_charMgr.Set_leader (click_Char.transform.Find("Code_Label").GetComponent<UILabel>().text);
	}
}
