/*
 * Shows the selected character's nine puzzle pieces, sells missing pieces for summon stones and
 * starts a summon once all nine are held. GetMyPuzzle copies the owned pieces from user.userData
 * into arrMyPuzzle. ChangeInfo matches the selected node against that list to fill the slots, and
 * it sets summon_cost and the outline sprites that BtnPuzzleSlot later reads for pricing. The
 * buttons share AlterScene.isClick as a busy flag and also read alter.main.isSummon and
 * alter.mat_summonStone. A summon ends by reloading the Altar scene, while a purchase refreshes
 * the slots in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SimpleJSON;

public class AlterSummon : MonoBehaviour
{
	[SerializeField]private List<UISprite> arrPanPiece = new List<UISprite>();
	[SerializeField]private List<UISprite> arrOutline = new List<UISprite>();
	[SerializeField]private List<BoxCollider2D> arrColider = new List<BoxCollider2D>();
	[SerializeField]private List<UISprite> arrPiece = new List<UISprite>();
	[SerializeField]private List<UISprite> arrPlus = new List<UISprite>();
	[SerializeField]private List<UILabel> arrCount = new List<UILabel>();

	[SerializeField]private UISprite spCharac;
	[SerializeField]private UISprite spOutline;
	[SerializeField]private UISprite spType;
	[SerializeField]private UILabel lbName;
	[SerializeField]private UILabel lbPower;
	[SerializeField]private UILabel lbAgility;
	[SerializeField]private UILabel lbIntellect;
	[SerializeField]private UILabel lbSummon;

	/// <summary>
	/// One owned piece: code is a character code plus _1 to _9, as ChangeInfo matches it, and count
	/// is how many are held.
	/// </summary>
	struct stInfo
	{
		public string code;
		public int rating;
		public int count;
	}
	List<stInfo> arrMyPuzzle = new List<stInfo>();
	AlterScene alter;
	User user;
	/// <summary>
	/// Number of the nine slots that ChangeInfo found owned; _BtnSummon proceeds only at exactly 9.
	/// </summary>
	int havePuzzleCount;
	/// <summary>
	/// Character code split on '_'; ChangeInfo reads cut[1], so a code without '_' throws there.
	/// </summary>
	string[] cut;
	JSONNode select_node;
	/// <summary>
	/// Gold price set by ChangeInfo from the grade: 5000, 20000, 80000 and 320000 for N, R, U and
	/// L, each four times the one before.
	/// </summary>
	int summon_cost;
	string current_grade;


	public void Init(AlterScene _scene, User _user)
	{
		alter = _scene;
		user = _user;
	}


	/// <summary>
	/// Rebuilds the list from whatever user.userData holds at call time; when that is null the list
	/// stays empty.
	/// </summary>
	public void GetMyPuzzle()
	{
		arrMyPuzzle.Clear();
		if(user.userData !=null)
		{
			for(int i=0; i<user.userData.Count; i++)
			{
				stInfo data = new stInfo();
				data.code = user.userData[i]["code"].Value;
				data.rating = user.userData[i]["rating"].AsInt;
				data.count = user.userData[i]["count"].AsInt;
				arrMyPuzzle.Add(data);
			}


		}
	}

	public void ChangeInfo(JSONNode _select)
	{
		select_node = _select;

		current_grade = select_node["rating"].Value;

		string str = string.Empty;
		havePuzzleCount = 0;
		// Slot i looks up code + "_" + (i+1) with a linear search, so slot 2 wants X_3 for code X.
		// Every slot list needs at least nine entries.
		for(int i=0; i<9; i++)
		{
			str = select_node["code"].Value + "_" + (i+1).ToString();

			int index = -1;
			for(int j=0; j<arrMyPuzzle.Count; j++)
			{
				if(arrMyPuzzle[j].code.Equals(str))
				{
					index = j;
					break;
				}
			}

			if(index != -1)
			{
				arrPanPiece[i].spriteName = arrMyPuzzle[index].code;
				arrPanPiece[i].gameObject.SetActive(true);
				havePuzzleCount ++;
			}
			else if(index == -1)
				arrPanPiece[i].gameObject.SetActive(false);

			arrPiece[i].spriteName = str;

			// These outline names are the keys BtnPuzzleSlot compares to set the price, so the two
			// places must match.
			if(select_node["grade"].Value.Equals("N"))
				arrOutline[i].spriteName = "normal_ilne";
			else if(select_node["grade"].Value.Equals("R"))
				arrOutline[i].spriteName = "rare_ilne";
			else if(select_node["grade"].Value.Equals("U"))
				arrOutline[i].spriteName = "hero_ilne";
			else if(select_node["grade"].Value.Equals("L"))
				arrOutline[i].spriteName = "legend_ilne";


			// Owned pieces show their count and turn the collider off. Missing R, U and L pieces
			// get a plus sign and an enabled collider, while missing N pieces show their sprite
			// with the collider off.
			if(index != -1)
			{
				arrCount[i].text = DefineClass.Comma3Format(arrMyPuzzle[index].count.ToString());
				arrColider[i].enabled = false;
				arrPlus[i].gameObject.SetActive(false);
				arrPiece[i].gameObject.SetActive(true);
			}
			else if(index == -1)
			{
				if(!select_node["grade"].Value.Equals("N"))
				{
					arrPlus[i].gameObject.SetActive(true);
					arrPiece[i].gameObject.SetActive(false);
				}
				else
				{
					arrPlus[i].gameObject.SetActive(false);
					arrPiece[i].gameObject.SetActive(true);
				}
				arrCount[i].text = "0";

				if(!select_node["grade"].Value.Equals("N"))
					arrColider[i].enabled = true;
				else
					arrColider[i].enabled = false;
			}
		}



		// Example: code c_07 with grade R gives cut[1] "07" and the portrait box_character_07b;
		// the suffix runs a to d by grade.
		cut = select_node["code"].Value.Split('_');
		lbName.text = select_node["name"].Value;
		// A grade outside N, R, U and L keeps the outline, colour and summon_cost from the
		// previous selection.
		if(select_node["grade"].Value.Equals("N"))
		{
			spOutline.spriteName = "normel_line";
			lbName.color = Color.white;
			spCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
			spCharac.spriteName = "box_character_"+cut[1]+"a";

			summon_cost = 5000;
			lbSummon.text = DefineClass.Comma3Format(summon_cost);
		}
		else if(select_node["grade"].Value.Equals("R"))
		{
			spOutline.spriteName = "rare_line";
			lbName.color = new Color(151/255f, 189/255f, 249/255f);
			spCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
			spCharac.spriteName = "box_character_"+cut[1]+"b";

			summon_cost = 20000;
			lbSummon.text = DefineClass.Comma3Format(summon_cost);
		}
		else if(select_node["grade"].Value.Equals("U"))
		{
			spOutline.spriteName = "hero_line";
			lbName.color = new Color(249/255f, 145/255f, 186/255f);
			spCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
			spCharac.spriteName = "box_character_"+cut[1]+"c";

			summon_cost = 80000;
			lbSummon.text = DefineClass.Comma3Format(summon_cost);
		}
		else if(select_node["grade"].Value.Equals("L"))
		{
			spOutline.spriteName = "legend_line";
			lbName.color = new Color(1, 196/255f, 69/255f);
			spCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
			spCharac.spriteName = "box_character_"+cut[1]+"d";

			summon_cost = 320000;
			lbSummon.text = DefineClass.Comma3Format(summon_cost);
		}



		if(select_node["type1"].Value.Equals("power"))
			spType.spriteName = "DPS";
		else if(select_node["type1"].Value.Equals("agility"))
			spType.spriteName = "tanker";
		else if(select_node["type1"].Value.Equals("intellect"))
			spType.spriteName = "heal";



		lbPower.text = DefineClass.Comma3Format(select_node["power"].Value);
		lbAgility.text = DefineClass.Comma3Format(select_node["agility"].Value);
		lbIntellect.text = DefineClass.Comma3Format(select_node["intellect"].Value);
	}

	#region 소환하기//비전각성
	public void BtnSummon()
	{
		if(alter.isClick)
			return;
		else
			alter.isClick = true;

		if(alter.main.isSummon)
		{
			alter.showPopup.Show("이미 소환중인 캐릭터가 있습니다.", 
				(bool ok) => { alter.isClick = false; }, null);
			return;
		}
		
		StartCoroutine(_BtnSummon());
	}

	/// <summary>
	/// Checks run in order: local gold against summon_cost, then all nine pieces, then ownership.
	/// </summary>
	IEnumerator _BtnSummon()
	{
		if(ServerData.gold >= summon_cost)
		{
			if(havePuzzleCount == 9)
			{
				// Refetches the owned characters so that the loop below reads a current
				// user.userData.
				yield return StartCoroutine(user.Get_AU_MyCharacter());
				
				bool isHave = false;
				for(int i=0; i<user.userData.Count; i++)
				{
					if(select_node["code"].Value.Equals(user.userData[i]["code"].Value))
					{
						isHave = true;
						break;
					}
				}
				
				// Query fragment for Set_AS_Summon. total_time by grade is 5, 3600, 86400 or
				// 259200 seconds.
				string param = "&code="+select_node["code"].Value+"&gold="+summon_cost;

				if(select_node["grade"].Value.Equals("N"))
					param += "&total_time=5";
				else if(select_node["grade"].Value.Equals("R"))
					param += "&total_time=3600";
				else if(select_node["grade"].Value.Equals("U"))
					param += "&total_time=86400";
				else if(select_node["grade"].Value.Equals("L"))
					param += "&total_time=259200";
				
				
				// Gold is lowered locally before the request. Reloading Altar rebuilds the scene,
				// so isClick is not cleared on this path.
				if(!isHave)//없는 캐릭터면
				{
					ServerData.gold -= summon_cost;
					param += "&reward=character";
					yield return StartCoroutine(user.Set_AS_Summon(param));
					UnityEngine.SceneManagement.SceneManager.LoadScene("Altar");
				}
				else//있는캐릭터면
				{
					// Confirming runs HasCharacter; cancelling clears isClick.
					alter.showPopup.Show("이미 보유한 캐릭터입니다. 소환 시 소환석으로 변환됩니다 그래도 진행 하시겠습니까?", (bool ok) => 
                    {
						if(ok)
							StartCoroutine(HasCharacter(param));
					},  (bool no) => { alter.isClick = false; } );
				}
			}
			else
			{
				alter.showPopup.Show("조각이 부족합니다.", 
					(bool ok) => { alter.isClick = false; }, null);
			}
		}
		else
		{
			alter.showPopup.Show("골드가 부족합니다.", 
				(bool ok) => { alter.isClick = false; }, null);
		}
	}
	
	
	/// <summary>
	/// For an owned character the reward is summon stones by rating: 0 to 3 give 10, 40, 160 or
	/// 640. Any other rating adds no reward parameter.
	/// </summary>
	IEnumerator HasCharacter(string _param)
	{
		ServerData.gold -= summon_cost;
		string param = _param;
		if(current_grade.Equals("0"))
			param += "&reward=10";
		else if(current_grade.Equals("1"))
			param += "&reward=40";
		else if(current_grade.Equals("2"))
			param += "&reward=160";
		else if(current_grade.Equals("3"))
			param += "&reward=640";

		yield return StartCoroutine(user.Set_AS_Summon(param));
		UnityEngine.SceneManagement.SceneManager.LoadScene("Altar");
	}
	#endregion


	/// <summary>
	/// Goes back to the decomposition panel after clearing its selection; ViewOn then clears
	/// isClick.
	/// </summary>
	public void BtnBack()
	{
		if(alter.isClick)
			return;
		else
			alter.isClick = true;

		alter.decomposition.CharacClear();
		alter.state = AlterScene.stState.descomposition;
		alter.ViewOn((int)alter.state);
	}

	#region 퍼즐조각 구매하기
	/// <summary>
	/// _grade is a slot's outline sprite and _code its piece sprite, both set by ChangeInfo. The
	/// outline name picks the price: 16, 64 or 256 stones for R, U or L.
	/// </summary>
	public void BtnPuzzleSlot(UISprite _grade, UISprite _code)
	{
		if(alter.isClick)
			return;
		else
			alter.isClick = true;


		if(_grade.spriteName.Equals("rare_ilne"))
		{
			alter.showPopup.Show("소환석 16개가 소모됩니다. 구매 하시겠습니까?", (bool ok) => 
                                 {
				if(ok)
				{
					// Stones are deducted locally before the request. With too few stones a
					// delayed notice appears instead, and its OK clears isClick.
					if(alter.mat_summonStone >= 16)
					{
						string str = "&cost=16&buy_code="+_code.spriteName+"&grade=R";
						alter.mat_summonStone -= 16;	
						StartCoroutine(_BtnPuzzleSlot(str));
					}
					else
					{
						alter.Delay_ShowPopup("소환석이 부족합니다.");
					}
					
				}
			}, (bool no) => {alter.isClick = false;});
		}
		else if(_grade.spriteName.Equals("hero_ilne"))
		{
			alter.showPopup.Show("소환석 64개가 소모됩니다. 구매 하시겠습니까?", (bool ok) =>
                                 {
				if(ok)
				{
					if(alter.mat_summonStone >= 64)
					{
						string str = "&cost=64&buy_code="+_code.spriteName+"&grade=U";
						alter.mat_summonStone -= 64;	
						StartCoroutine(_BtnPuzzleSlot(str));
					}
					else
					{
						alter.Delay_ShowPopup("소환석이 부족합니다.");
					}
				}
			}, (bool no) => { alter.isClick = false; } );
		}
		else if(_grade.spriteName.Equals("legend_ilne"))
		{
			alter.showPopup.Show("소환석 256개가 소모됩니다. 구매 하시겠습니까?", (bool ok) => 
                                 {
				if(ok)
				{
					if(alter.mat_summonStone >= 256)
					{
						string str = "&cost=256&buy_code="+_code.spriteName+"&grade=L";
						alter.mat_summonStone -= 256;	
						StartCoroutine(_BtnPuzzleSlot(str));
					}
					else
					{
						alter.Delay_ShowPopup("소환석이 부족합니다.");
					}
				}
			}, (bool no) => { alter.isClick = false; } );
		}
	}

	/// <summary>
	/// After the purchase it rebuilds the piece list from user.userData and redraws the same
	/// character. It then awaits decomposition.Reset before freeing isClick.
	/// </summary>
	public IEnumerator _BtnPuzzleSlot(string _param)
	{
		yield return StartCoroutine(user.Set_AS_PuzzlePiece(_param));
		GetMyPuzzle();
		ChangeInfo(select_node);

		yield return StartCoroutine(alter.decomposition.Reset());
		alter.isClick = false;
	}
	#endregion
}
