/*
 * Switches the item screen among five panels, opening at start the one named by the shared
 * Constants.ItemButtonsFlag, and toggles an info view and a level-up popup. ItemButtons changes
 * panels by button name without touching the flag.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------
/// <summary> 
/// 대장간(아이템) 씬 관리 클래스
/// </summary>
//-------------------------------------------------------------------------------------------
public class ItemMgr : MonoBehaviour {
	//-------------------------------------------------
	//public변수
	public GameObject ItemManage;
	public GameObject ItemManageInfo;
	public GameObject ItemCreate;
	public GameObject ItemLvlUpPop;
	public GameObject ItemReforge;
	public GameObject ItemBreak;
	public GameObject ItemSell;

	//-------------------------------------------------

	void Awake()
	{
		// All panels start hidden, since OnState only turns one on and never hides the others.
		ItemManage.SetActive(false);
		ItemCreate.SetActive(false);
		ItemReforge.SetActive(false);
		ItemBreak.SetActive(false);
		ItemSell.SetActive(false);
	}

	void AllFalse()
	{
		ItemManage.SetActive(false);
		ItemCreate.SetActive(false);
		ItemReforge.SetActive(false);
		ItemBreak.SetActive(false);
		ItemSell.SetActive(false);

	}

	// Use this for initialization
	void Start () {
		OnState(Constants.ItemButtonsFlag);
	}

	// Update is called once per frame
	void Update () {
		
	}
	//------------------------------------------------------

	//로비화면으로 이동하는 함수
	public void GotoLobby()
	{
		LoadManager.SceneName = "LobbyScene";
		LoadManager.Type = 1;
		Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
	}
	//------------------------------------------------------
	//Button OnPress
	public void ItemButtons(GameObject obj)
	{
		AllFalse();
	
		// Panels are picked by button name; any name not listed opens the manage panel.
		if(obj.name == "ItemCreate_Button")
		{
			ItemCreate.SetActive(true);
		}
		else if(obj.name == "ItemReforge_Button")
		{
			ItemReforge.SetActive(true);
		}
		else if(obj.name == "ItemBreak_Button")
		{
			ItemBreak.SetActive(true);
		}
		else if(obj.name == "ItemSell_Button")
		{
			ItemSell.SetActive(true);
		}
		else
		{
			ItemManage.SetActive(true);
		}
	}

	private void OnState(int i)
	{
		// Flag values outside 0 to 4 leave every panel hidden.
		if(i == 0)
		{	
			ItemManage.SetActive(true);
		}
		else if(i == 1)
		{
			ItemCreate.SetActive(true);
		}
		else if(i == 2)
		{
			ItemReforge.SetActive(true);
		}
		else if(i == 3)
		{
			ItemBreak.SetActive(true);
		}
		else if(i == 4)
		{
			ItemSell.SetActive(true);
		}
	}

	//아이템 관리 팝업버튼
	public void OnOffInfo(GameObject obj)
	{
		if(obj.name == "InfoButton")
		{
			// The info view replaces the CharMangeMain child of the manage panel, and BackToManage
			// swaps them back.
			ItemManage.transform.Find("CharMangeMain").gameObject.SetActive(false);
			ItemManageInfo.SetActive(true);
		}
		else if(obj.name == "BackToManage")
		{
			ItemManage.transform.Find("CharMangeMain").gameObject.SetActive(true);
			ItemManageInfo.SetActive(false);
		}
	}

	//레벨업 확인 팝업
	public void OnOffLvPop(GameObject obj)
	{
		// A SellButton press opens the level-up popup and Cancle closes it; other names do
		// nothing.
		if(obj.name == "SellButton")
		{
			ItemLvlUpPop.SetActive(true);
		}
		else if(obj.name == "Cancle")
		{
			ItemLvlUpPop.SetActive(false);
		}
	}
}
