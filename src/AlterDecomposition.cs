/*
 * Builds and runs the decomposition view of the alter scene. MyPuzzle totals spare character
 * pieces by rating from user.userData and weights them into a decomposable sum, and it records the
 * code of every owned piece. Create_Prefabs then builds one grid item per entry in
 * user.alterAllCharacter, dims characters whose nine pieces are not all owned, and lists complete
 * ones first. Clicking an item selects it and opens the summon view, the tab buttons filter items
 * by type, and the decomposition button sends the sum to the server. Every button shares
 * alter.isClick as a re-entry lock.
 */
using UnityEngine;
using System;
using SimpleJSON;
using System.Collections;

public class AlterDecomposition : MonoBehaviour
{
	private AlterScene alter;
	private User user;
	/// <summary>
	/// Current character code split on underscores: index 1 feeds the portrait sprite name, index 2
	/// the type icon and index 3 the grade, so every code needs at least four parts.
	/// </summary>
	private string[] cut;
	private int charac;
	private int legend_count;
	private int hero_count;
	private int rare_count;
	private int normal_count;
	/// <summary>
	/// Weighted total of spare pieces computed in MyPuzzle; when it is zero, BtnDecomposition shows
	/// the nothing-to-decompose popup instead of asking for confirmation.
	/// </summary>
	private int puzzle_sum;
	[SerializeField]
	private UILabel lb_L_Count, lb_H_Count, lb_R_Count, lb_N_Count,
	lb_L_Sum, lb_H_Sum, lb_R_Sum, lb_N_Sum, lbDecomposition;

	[SerializeField]
	private UIPanel scroll;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private GameObject goTemp_Slot;
	/// <summary>
	/// Per-item record kept in arrAll: the item object, the name of its type sprite (which BtnTag
	/// filters by) and whether all nine pieces are owned (which decides whether it is listed
	/// first).
	/// </summary>
	private struct stInfo
	{
		public GameObject g;
		public string type;
		public bool isAllPiece;
	}
	private System.Collections.Generic.List<stInfo> arrAll = new System.Collections.Generic.List<stInfo>();
	/// <summary>
	/// Codes of every piece the user owns, filled by MyPuzzle and searched by Create_Prefabs, so
	/// MyPuzzle must run first.
	/// </summary>
	private System.Collections.Generic.List<string> arrHavePuzzle = new System.Collections.Generic.List<string>();
	/// <summary>
	/// The highlighted selection overlay, the alpha it had before highlighting so it can be
	/// restored, and the character node it stands for; select_node lets a rebuilt grid highlight
	/// the same character again.
	/// </summary>
	private UISprite select_checked;
	private float select_alpha;
	private JSONNode select_node;

	public void Init(AlterScene _scene, User _user)
	{
		alter = _scene;
		user = _user;
	}

	/// <summary>
	/// The counters and the piece list are cleared first because MyPuzzle only adds to them.
	/// Destroy takes effect only after the current update, so waiting for the end of the frame
	/// keeps the old items out of the grid when the new ones are laid out.
	/// </summary>
	public IEnumerator Reset()
	{
		normal_count = 0;
		rare_count = 0;
		hero_count = 0;
		legend_count = 0;

		arrHavePuzzle.Clear();
		MyPuzzle();

		for (int i = 0; i < arrAll.Count; i++)
			Destroy(arrAll[i].g);
		arrAll.Clear();

		yield return new WaitForEndOfFrame();
		Create_Prefabs();
	}

	/// <summary>
	/// MyPuzzle must come before Create_Prefabs, which reads the arrHavePuzzle that MyPuzzle fills.
	/// </summary>
	public void BasicSetting()
	{
		MyPuzzle();
		Create_Prefabs();
	}

	/// <summary>
	/// Only entries with a count above one contribute, and each adds count minus one, so one copy
	/// of each piece is kept. For example, a rating "2" entry with count 3 adds 2 to hero_count.
	/// Ratings other than "0" to "3" add nothing, but every entry's code is still recorded as
	/// owned.
	/// </summary>
	void MyPuzzle()
	{
		
		if (user.userData != null)
		{
			int count = 0;
			for(int i = 0; i < user.userData.Count; i++)
			{
				count = int.Parse(user.userData[i]["count"].Value);
				if (count > 1)
				{
					if (user.userData[i]["rating"].Value.Equals("0"))
						normal_count += (count - 1);
					else if (user.userData[i]["rating"].Value.Equals("1"))
						rare_count += (count - 1);
					else if (user.userData[i]["rating"].Value.Equals("2"))
						hero_count += (count - 1);
					else if (user.userData[i]["rating"].Value.Equals("3"))
						legend_count += (count - 1);
				}
				arrHavePuzzle.Add(user.userData[i]["code"].Value);
			}
			lb_L_Count.text = DefineClass.Comma3Format(legend_count);
			lb_R_Count.text = DefineClass.Comma3Format(rare_count);
			lb_N_Count.text = DefineClass.Comma3Format(normal_count);
			lb_H_Count.text = DefineClass.Comma3Format(hero_count);

			// Pieces are weighted by rating: legend 64, hero 16, rare 4, normal 1.
			lb_L_Sum.text = DefineClass.Comma3Format(legend_count * 64);
			lb_H_Sum.text = DefineClass.Comma3Format (hero_count * 16);
			lb_R_Sum.text = DefineClass.Comma3Format(rare_count * 4);
			lb_N_Sum.text = DefineClass.Comma3Format(normal_count);

			// The sum is read back from the formatted label texts. For example, legend 1, hero 2,
			// rare 0 and normal 5 give 64 + 32 + 0 + 5 = 101.
			puzzle_sum = DefineClass.RemoveCommaFormat(lb_L_Sum.text) + DefineClass.RemoveCommaFormat(lb_H_Sum.text) + DefineClass.RemoveCommaFormat(lb_R_Sum.text) + DefineClass.RemoveCommaFormat(lb_N_Sum.text);
			lbDecomposition.text = DefineClass.Comma3Format(puzzle_sum);
		}
	}

	/// <summary>
	/// Does nothing while user.alterAllCharacter is null. Each item is bound to BtnCharacSelect and
	/// recorded in arrAll for filtering.
	/// </summary>
	void Create_Prefabs()
	{

		if (user.alterAllCharacter != null)
		{
			GameObject pnCharac = Resources.Load("Prefabs/Alter_Item", typeof(GameObject)) as GameObject;

			for (int i = 0; i < user.alterAllCharacter.Count; i++)
			{
				cut = user.alterAllCharacter[i]["code"].Value.Split('_');
				GameObject character = Instantiate(pnCharac, Vector3.zero, Quaternion.identity);
				character.transform.parent = grid.transform;
				character.transform.localScale = Vector3.one;

				// The item prefab must hold its portrait, grade frame, type icon and selection
				// overlay as children 0 to 3.
				UISprite charac = character.transform.GetChild(0).GetComponent<UISprite>();
				UISprite grade = character.transform.GetChild(1).GetComponent<UISprite>();
				UISprite type = character.transform.GetChild(2).GetComponent<UISprite>();
				UISprite select = character.transform.GetChild(3).GetComponent<UISprite>();
				select.spriteName = "black";
				
				// A character counts as complete only when all nine piece codes, its code followed
				// by _1 through _9, are in arrHavePuzzle; the first missing piece ends the search.
				bool isGetAll = true;
				for (int j = 0; j < 9; j++) 
				{
					string check = user.alterAllCharacter [i] ["code"].Value + "_" + (j + 1);
					if (!arrHavePuzzle.Contains (check))
					{
						isGetAll = false;
						break;
					}
				}
				// Complete characters get a fully transparent overlay and the rest a
				// half-transparent one.
				if(isGetAll)
				{
					select.alpha = 0f;
				}
				else if(!isGetAll)
				{
					select.alpha = 0.5f;
				}

				// After a rebuild this highlights the previously selected character again and
				// saves the overlay's normal alpha so it can be restored later.
				if (select_node != null) {
					if (select_node ["code"].Value.Equals (user.alterAllCharacter [i] ["code"].Value)) {
						select_alpha = select.alpha;
						select_checked = select;
						select_checked.spriteName = "choice_img";
						select_checked.alpha = 1f;
					}
				}

				// The grade letter picks the portrait suffix a to d and the frame sprite; an
				// unmatched letter leaves the prefab's defaults.
				if (cut[3].Equals("N"))
				{
					charac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
					charac.spriteName = "box_character_" + cut[1] + "a";
					grade.spriteName = "normel_line";
				}
				else if (cut[3].Equals("R"))
				{
					charac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
					charac.spriteName = "box_character_" + cut[1] + "b";
					grade.spriteName = "rare_line";
				}
				else if (cut[3].Equals("U"))
				{
					charac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
					charac.spriteName = "box_character_" + cut[1] + "c";
					grade.spriteName = "hero_line";
				}
				else if (cut[3].Equals("L"))
				{
					charac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
					charac.spriteName = "box_character_" + cut[1] + "d";
					grade.spriteName = "legend_line";
				}

				// The type letter picks the type icon, and that sprite name is also the value
				// BtnTag filters by.
				if (cut[2].Equals("D"))
				{
					type.spriteName = "tanker";
				}
				else if (cut[2].Equals("S"))
				{
					type.spriteName = "heal";
				}
				else if (cut[2].Equals("A"))
				{
					type.spriteName = "DPS";
				}

				// Passes this item's overlay and character node as the two arguments of
				// BtnCharacSelect.
				AddClickEvent(character, this, "BtnCharacSelect", select, user.alterAllCharacter[i]);

				stInfo info;
				info = new stInfo();
				info.g = character;
				info.type = type.spriteName;
				info.isAllPiece = isGetAll;
				arrAll.Add(info);
			}
			// Walking backwards and moving each complete item to the front keeps complete items in
			// their original order: for items A, B, C with A and C complete, C moves first and
			// then A, giving A, C, B.
			for(int i = arrAll.Count -1; i >= 0; i--)
			{
				if (arrAll[i].isAllPiece)
					arrAll[i].g.transform.SetAsFirstSibling();
			}
			// Switching the grid object off and on after repositioning runs its components'
			// disable and enable callbacks.
			grid.Reposition();
			grid.gameObject.SetActive(false);
			grid.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Clicking the item that is already selected only releases the lock. Otherwise the previous
	/// overlay gets back its saved alpha and black sprite, this one is highlighted, and the summon
	/// view opens with the chosen character; on that path the lock is not released here.
	/// </summary>
	public void BtnCharacSelect(UISprite _checked, JSONNode _node)
	{
		if (alter.isClick)
			return;
		alter.isClick = true;


		if (select_checked == _checked)
		{
			alter.isClick = false;
			return;
		}
		else
		{
			if (select_checked != null) {
				select_checked.alpha = select_alpha;
				select_checked.spriteName = "black";
			}
		}

		select_alpha = _checked.alpha;
		select_checked = _checked;
		select_checked.spriteName = "choice_img";
		select_checked.alpha = 1;
		select_node = _node;
		alter.summon.ChangeInfo(select_node);
		alter.state = AlterScene.stState.summon;
		alter.ViewOn((int)alter.state);
	}

	/// <summary>
	/// Removes the highlight but keeps select_node, so a later Create_Prefabs highlights that
	/// character again.
	/// </summary>
	public void CharacClear()
	{
		if (select_checked != null) {
			select_checked.alpha = select_alpha;
			select_checked.spriteName = "black";
		}
		select_checked = null;
	}

	public void BtnBack()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		alter.state = AlterScene.stState.main;
		alter.ViewOn((int)alter.state);
	}

	/// <summary>
	/// Asks for confirmation only when there is something to decompose. Confirming starts
	/// _BtnDecomposition, which releases the lock when its result popup is closed; declining
	/// releases it at once.
	/// </summary>
	public void BtnDecomposition()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		if (puzzle_sum != 0)
		{
			alter.showPopup.Show("캐릭터 조각을 분해 하시겠습니까?",
									(bool ok) => 
									{
					if(ok)
						StartCoroutine(_BtnDecomposition());
				}, 
									(bool no) => 
									{
					alter.isClick = false;
					return;
				});
		}
		else
		{
			alter.showPopup.Show("분해할 수 있는 캐릭터 조각이 없습니다!",
			                     (bool ok) =>
								{
				alter.isClick = false;
				return;
			}, null);
		}
	}
	/// <summary>
	/// Sends the current sum and waits for the request to finish. The counters and sum are zeroed
	/// before MyPuzzle because it accumulates into them. The summon view's pieces are then
	/// reloaded, and the popup shows alter.request.resultCode as the amount gained.
	/// </summary>
	IEnumerator _BtnDecomposition()
	{
		string param = "&puzzle_sum="+puzzle_sum;
		yield return StartCoroutine(user.Set_AD_MyPuzzle( param ));

		legend_count = 0;
		hero_count = 0;
		rare_count = 0;
		normal_count = 0;
		puzzle_sum = 0;
		MyPuzzle();
		alter.summon.GetMyPuzzle();

		alter.showPopup.Show("소환석 "+alter.request.resultCode+"개를 획득하였습니다.",
		                     (bool ok) =>
							{
			alter.isClick = false;
			return;
		}, null);
	}

	/// <summary>
	/// Builds an NGUI EventDelegate bound by method name, with parameters filled by position, so
	/// the two values must follow the target method's parameter order. Set replaces any delegates
	/// already on the trigger's onClick.
	/// </summary>
	void AddClickEvent(GameObject _gameObject, MonoBehaviour _funcTarget, string _funcName, object _param_1, object _param_2)
	{
		UIEventTrigger eventTrigger = _gameObject.AddComponent<UIEventTrigger>();
		EventDelegate eventDelegate = new EventDelegate(_funcTarget, _funcName);
		eventDelegate.parameters[0].value = _param_1;

		eventDelegate.parameters[1].value = _param_2;


		EventDelegate.Set(eventTrigger.onClick, eventDelegate);
	}

	/// <summary>
	/// Resets the panel's clipping and position, parks every item under goTemp_Slot, then moves
	/// back to the grid only the items whose type sprite matches the toggled tab, putting complete
	/// ones first as Create_Prefabs does. For a toggle whose value is false, or an unknown toggle
	/// name, every item stays parked.
	/// </summary>
	public void BtnTag(UIToggle _sender)
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		scroll.clipRange = new Vector4(0, 0, 690, 260);
		scroll.clipOffset = Vector2.zero;
		scroll.transform.localPosition = Vector3.zero;

		for (int i = 0; i < arrAll.Count; i++)
		{
			arrAll[i].g.transform.parent = goTemp_Slot.transform;
			arrAll[i].g.transform.localPosition = Vector3.zero;
		}

		if (_sender.name.Equals("btnAll_Off") && _sender.value)
		{
			for (int i = 0; i < arrAll.Count; i++)
					arrAll[i].g.transform.parent = grid.transform;
			for (int i = arrAll.Count -1; i >= 0; i--)
			{
				if (arrAll[i].isAllPiece)
					arrAll[i].g.transform.SetAsFirstSibling();
			}
		}
	
		else if (_sender.name.Equals("btnDps_Off") && _sender.value)
		{
			for (int i = 0; i < arrAll.Count; i++)
				if (arrAll[i].type.Equals("DPS"))
					arrAll[i].g.transform.parent = grid.transform;
			for (int i = arrAll.Count -1; i >= 0; i--)
			{
				if (arrAll[i].isAllPiece)
					if (arrAll[i].type.Equals("DPS"))
						arrAll[i].g.transform.SetAsFirstSibling();
			}
		}
		else if (_sender.name.Equals ("btnTank_Off") && _sender.value) {
			for (int i = 0; i < arrAll.Count; i++)
				if (arrAll[i].type.Equals ("tanker"))
					arrAll[i].g.transform.parent = grid.transform;
			for (int i = arrAll.Count -1; i >= 0; i--)
			{
				if (arrAll[i].isAllPiece)
					if (arrAll[i].type.Equals ("tanker"))
						arrAll[i].g.transform.SetAsFirstSibling();
			}
		}
		else if (_sender.name.Equals("btnHeal_Off") && _sender.value)
		{
			for (int i = 0; i < arrAll.Count; i++)
				if (arrAll[i].type.Equals("heal"))
					arrAll[i].g.transform.parent = grid.transform;
			for (int i = arrAll.Count -1; i >= 0; i--)
			{
				if (arrAll[i].isAllPiece)
					if (arrAll[i].type.Equals("heal"))
						arrAll[i].g.transform.SetAsFirstSibling();
			}
		}
		grid.Reposition();
		grid.gameObject.SetActive(false);
		grid.gameObject.SetActive(true);
		alter.isClick = false;
	}
}
