/*
 * Runs the altar screen: it loads material counts and server data, initializes the main, upgrade,
 * decomposition and summon panels, and switches between them. Awake activates every panel, then
 * BasicSetting gives each panel this scene and the user. It awaits the server fetches one after
 * another and sets up each panel after the fetch before it, then shows the panel for state. The
 * panels share isClick as a busy flag and read the mat_ counts. Update maps Escape to closing a
 * popup or stepping back a panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AlterScene : SceneClass
{
	/// <summary>
	/// Values double as goList indices (main 0, grade 1, descomposition 2, summon 3), because
	/// ViewOn receives them cast to int.
	/// </summary>
	public enum stState
	{
		main,//메인
		grade,// 등급업
		descomposition,
		summon,//소환
	}
	[HideInInspector]public stState state;


	[SerializeField]private UICamera camera;
	public ShowPopup showPopup;
	public ShowPopup showPopup2;

	public AlterMain main;
	public AlterUpgrade upgrade;
	public AlterDecomposition decomposition;
	public AlterSummon summon;
	
	[SerializeField]private List<GameObject> goList = new List<GameObject>();
	[HideInInspector]public HttpRequest request;
	/// <summary>
	/// Busy flag: buttons set it and return early while it is true; popup callbacks, ViewOn and
	/// Escape clear it.
	/// </summary>
	[HideInInspector]public bool isClick;

	string text;



	#region 아이템 갯수
	/// <summary>
	/// Filled by GetMyItem; AlterSummon lowers mat_summonStone locally when it buys pieces.
	/// </summary>
	public int mat_summonStone;
	public int mat_1;
	public int mat_2;
	public int mat_3;
	public int mat_4;
	public int mat_5;
	public int mat_6;
	public int mat_7;
	public int mat_8;
	public int mat_9;
	public int mat_10;
	public int mat_11;
	public int mat_12;
	public int mat_13;
	public int mat_gradeShorten;
	public int mat_summonShorten;
	#endregion


	public override void Awake()
	{
		base.Awake();
		request = httpRequest;
		// Every panel is active while the panels initialize; ViewOn later hides all but the
		// selected one.
		for(int i=0; i<goList.Count; i++)
			goList[i].SetActive(true);

		StartCoroutine(BasicSetting());

	}


	IEnumerator BasicSetting()
	{
		// The camera object stays inactive until all fetches finish and a view is chosen.
		camera.gameObject.SetActive(false);
		GetMyItem();

		showPopup.InitPopup();
		main.Init(this, user);
		upgrade.Init(this, user);
		decomposition.Init(this, user);
		summon.Init(this, user);

		yield return StartCoroutine(user.Get_Alter_AllCharacter());///서버에서 alter_character 정보 가져오기
		yield return StartCoroutine(user.Get_AM_IsUpgrade());
		yield return StartCoroutine(user.Get_AM_IsSummon());
		main.BasicSetting();

		yield return StartCoroutine(user.Get_AU_MyCharacter());
		upgrade.BasicSetting();

		yield return StartCoroutine(user.Get_AD_MyPuzzle());
		decomposition.BasicSetting();

		// Reads user.userData as Get_AD_MyPuzzle left it, so it must stay after that fetch.
		summon.GetMyPuzzle();

		ViewOn((int)state);
		camera.gameObject.SetActive(true);
	}


	/// <summary>
	/// _sender must be a valid goList index. The last entry is also shown for values of 2 or more,
	/// and it always ends active when _sender is the last index.
	/// </summary>
	public void ViewOn(int _sender)
	{
		for(int i=0; i<goList.Count; i++)
			goList[i].SetActive(false);
	


		if(_sender >=2)
			goList[goList.Count-1].SetActive(true);
		else
			goList[goList.Count-1].SetActive(false);

		goList[_sender].SetActive(true);	
		isClick = false;
	}
	

	#region 등급업 /소환
	public void Grade_Complete(int _dia)
	{
		StartCoroutine(_Grade_Complete(_dia));
	}
	IEnumerator _Grade_Complete(int _dia)
	{
		// The cost goes to the server as a string, and the result is read from request, which is
		// the scene's httpRequest. A resultCode of "character" means a character result; anything
		// else is shown as a summon stone amount taken from resultData.
		yield return StartCoroutine(user.Set_AM_UpgradeInstant(_dia.ToString()));
		main.GradeReset();

		if(request.resultCode.Equals("character"))
		{
			upgrade.Reset();
			showPopup.Show("캐릭터의 등급업이 완료되었습니다.",
				(bool ok) =>{ isClick = false;},null );
		}
		else
		{
			string str = (string)request.resultData;
			showPopup.Show("소환석 "+str+"개를 획득하였습니다.",
				(bool ok) =>{ isClick = false; },null );
		}
	}

	public void Summon_Complete(int _dia)
	{
		StartCoroutine(_Summon_Complete(_dia));
	}
	IEnumerator _Summon_Complete(int _dia)
	{
		yield return StartCoroutine(user.Set_AM_SummonInstant(_dia.ToString()));
		main.SummonReset();

		if(request.resultCode.Equals("character"))
		{
			upgrade.Reset();
			showPopup.Show("캐릭터의 소환이 완료되었습니다.",
				(bool ok) =>{ isClick = false;}, null );
		}
		else
		{
			string str = (string)request.resultData;
			showPopup.Show("소환석 "+str+"개를 획득하였습니다.",
				(bool ok) =>{ isClick = false; }, null);
		}
	}
	#endregion


	/// <summary>
	/// Converts remaining seconds to a diamond cost, using a linear rate for each band and
	/// truncating the float. Example: 7200 gives 0.0028985508*3600+20 ≈ 30.4, so 30; 90000 gives ≈
	/// 265.1, so 265. Values from 1 to 60 give 1, and zero or negative values give 0.
	/// </summary>
	public int GetUseDia(int _time)
	{
		int result = 0;

		if(_time > 86400)//하루
			result = (int)((0.0014274692f*(float)(_time-86400))+260f);
		else if(_time >3600)//한시간
			result = (int)((0.0028985508f*(float)(_time-3600))+20f);
		else if(_time > 60)//1분
			result = (int)((0.0053672316f*(float)(_time-60))+1f);
		else if(_time > 0)
			result = 1;

		return result;
	}
	
	
	/// <summary>
	/// Matches inventory entries by exact name. A material missing from the inventory keeps its
	/// previous value, and a duplicated name ends with the later count.
	/// </summary>
	void GetMyItem()
	{
		mat_summonStone = ServerData.summoner;
		for(int i=0; i<BeginsData.Instance._inventorData._item.Count; i++)
		{
			if(BeginsData.Instance._inventorData._item[i].name.Equals("철 광석"))
				mat_1 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("마법 가루"))
				mat_2 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("미스릴 광석"))
				mat_3 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("영혼의 파편"))
				mat_4 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("생명의 씨앗"))
				mat_5 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("화룡의 발톱"))
				mat_6 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("전류 방출 장치"))
				mat_7 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("생명의 꽃"))
				mat_8 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("화룡의 뿔"))
				mat_9 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("마법공학 코어"))
				mat_10 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("숲의 정수"))
				mat_11 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("불의 정수"))
				mat_12 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("번개의 정수"))
				mat_13 = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("마나 촉매제"))
				mat_gradeShorten = BeginsData.Instance._inventorData._item[i].count;
			
			else if(BeginsData.Instance._inventorData._item[i].name.Equals("모래시계"))
				mat_summonShorten = BeginsData.Instance._inventorData._item[i].count;
		}
	}
	
	
	/// <summary>
	/// Shows the message 0.5 s later through Invoke by method name. A second call within that time
	/// overwrites text, so both invocations show the newer message.
	/// </summary>
	public void Delay_ShowPopup(string _text)
	{
		text = _text;
		Invoke("_Delay_ShowPopup", 0.5f);
	}
	void _Delay_ShowPopup()
	{
		showPopup.Show(text, (bool ok) =>{isClick = false;}, null);
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// An open popup takes priority: Escape closes it instead of changing panels.
			if(gameManager.bdFramework.popupList.Count > 0)
			{
				ClosePopup(true);
				isClick = false;
			}
			else
			{
				// Summon goes back to descomposition after clearing its selection, the same as
				// AlterSummon.BtnBack.
				if(state == stState.grade || state == stState.descomposition)
				{
					state = stState.main;
					ViewOn((int)state);
					return;
				}
				else if(state == stState.main)
				{
					LoadManager.SceneName = "LobbyScene";
					LoadManager.Type = 1;
					SceneManager.Instance.LoadLevel("LoadingScene",null,SceneManager.Transition.FadeInOutBlack);
					return;
				}
				else if(state == stState.summon)
				{
					decomposition.CharacClear();
					state = stState.descomposition;
					ViewOn((int)state);
					return;
				}
			}
		}
	}
}
