/*
 * Switches the blacksmith screen among five panels (manage, create, reforge, break, sell) and
 * their paired tab buttons. The current panel index lives in the static Constants.ItemButtonsFlag,
 * which ItemMgr also reads at start. Every switch first runs AllFalse, which hides all panels,
 * resets the tabs to their off images and refreshes the create and reforge slot markers from
 * PlayerPrefs. The chosen panel and its on tab are then turned on. ItemButtons picks the panel by
 * the pressed button's name and OnState by index, and both record the previous index in
 * PrevBtnFlag so MainBack_btn can step back.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------
/// <summary> 
/// 대장간 메뉴(관리/제작/재련/분해/판매) 전환 클래스
/// </summary>
//-------------------------------------------------------------------------------------------
public class BlackSmithMgr : MonoBehaviour {
	//-------------------------------------------------
	//public변수
	public static BlackSmithMgr Instance;
	public GameObject BlackSmithManage;
	public GameObject ItemCreate;
	public GameObject ItemReforge;
	public GameObject ItemBreak;
	public GameObject ItemSell;
	public GameObject CreateList;
	/// <summary>
	/// Tab buttons come in pairs per panel index k: element 2k is the off image and 2k+1 the on
	/// image, so reforge (2) uses elements 4 and 5; all ten must be assigned, since AllFalse
	/// touches each one.
	/// </summary>
	public GameObject[] BlackSmithOnOff = new GameObject[10];
	//-------------------------------------------------
	//private변수
	private int PrevBtnFlag = -1;
	//-------------------------------------------------

	void Awake()
	{
		// Points Instance at the latest Awake, then hides every panel so none shows before Start
		// picks one.
		Instance = this;
		BlackSmithManage.SetActive(false);
		ItemCreate.SetActive(false);
		ItemReforge.SetActive(false);
		ItemBreak.SetActive(false);
		ItemSell.SetActive(false);
	}

	void AllFalse()
	{
		BlackSmithManage.SetActive(false);
		ItemCreate.SetActive(false);
		ItemReforge.SetActive(false);
		ItemBreak.SetActive(false);
		ItemSell.SetActive(false);

		//짝수 버튼(Off 상태)만 켜둔다.
		for(int i = 0; i < 10; i++)
		{
			BlackSmithOnOff[i].SetActive(false);
			if(i % 2 == 0)
			{
				BlackSmithOnOff[i].SetActive(true);
			}
		}

		// The slot markers follow whether a create or reforge entry is stored in PlayerPrefs, so
		// they are rechecked on every panel switch.
		Transform createSlot = CreateList.transform.Find("CreateSlot");
		if(PlayerPrefs.HasKey("CreateItem"))
		{
			createSlot.Find("CreateListSlotOn").gameObject.SetActive(true);
		}
		else
		{
			createSlot.Find("CreateListSlotOn").gameObject.SetActive(false);
		}

		Transform reforgeSlot = CreateList.transform.Find("ReforgeSlot");
		if(PlayerPrefs.HasKey("ReforgeItem"))
		{
			reforgeSlot.Find("ReforgeListSlotOn").gameObject.SetActive(true);
		}
		else
		{
			reforgeSlot.Find("ReforgeListSlotOn").gameObject.SetActive(false);
		}
	}

	void Start () {
		// Reopens the panel recorded in the shared flag, then sets PrevBtnFlag to 0 so the first
		// Back goes to the manage panel.
		OnState(Constants.ItemButtonsFlag);
		PrevBtnFlag = 0;
	}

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

	//메인에서는 로비로, 그 외에는 이전 메뉴로 돌아간다.
	public void MainBack_btn()
	{
		if(Constants.ItemButtonsFlag == 0)
		{
			GotoLobby();
		}
		else
		{
			// OnState records the panel being left as the new previous one, so Back from reforge
			// to create followed by a second Back returns to reforge.
			OnState(PrevBtnFlag);
		}
	}
	//------------------------------------------------------
	//Button OnPress
	public void ItemButtons(GameObject obj)
	{
		AllFalse();

		// Only the off-state button names match; any other name leaves every panel hidden and both
		// flags unchanged after AllFalse.
		if(obj.name == "Main_ButtonOff")
		{
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 0;
			BlackSmithManage.SetActive(true);
			BlackSmithOnOff[0].SetActive(false);
			BlackSmithOnOff[1].SetActive(true);
		}
		else if(obj.name == "ItemCreate_ButtonOff")
		{
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 1;
			ItemCreate.SetActive(true);
			BlackSmithOnOff[2].SetActive(false);
			BlackSmithOnOff[3].SetActive(true);
		}
		else if(obj.name == "ItemReforge_ButtonOff")
		{
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 2;
			ItemReforge.SetActive(true);
			BlackSmithOnOff[4].SetActive(false);
			BlackSmithOnOff[5].SetActive(true);
		}
		else if(obj.name == "ItemBreak_ButtonOff")
		{
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 3;
			ItemBreak.SetActive(true);
			BlackSmithOnOff[6].SetActive(false);
			BlackSmithOnOff[7].SetActive(true);
		}
		else if(obj.name == "ItemSell_ButtonOff")
		{
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 4;
			ItemSell.SetActive(true);
			BlackSmithOnOff[8].SetActive(false);
			BlackSmithOnOff[9].SetActive(true);
		}
	}

	public void OnState(int i)
	{
		AllFalse();

		// Values outside 0 to 4 match no case, leaving all panels hidden and the flags as they
		// were.
		switch(i)
		{
		case 0:
			BlackSmithManage.SetActive(true);
			BlackSmithOnOff[0].SetActive(false);
			BlackSmithOnOff[1].SetActive(true);

			// Unlike AllFalse, the manage case also turns on the Off slot object when no entry is
			// stored; it does not hide the Off object when one is.
			Transform createSlot = CreateList.transform.Find("CreateSlot");
			if(!PlayerPrefs.HasKey("CreateItem"))
			{
				createSlot.Find("CreateListSlotOn").gameObject.SetActive(false);
				createSlot.Find("CreateListSlotOff").gameObject.SetActive(true);
			}
			else
			{
				createSlot.Find("CreateListSlotOn").gameObject.SetActive(true);
			}

			Transform reforgeSlot = CreateList.transform.Find("ReforgeSlot");
			if(!PlayerPrefs.HasKey("ReforgeItem"))
			{
				reforgeSlot.Find("ReforgeListSlotOn").gameObject.SetActive(false);
				reforgeSlot.Find("ReforgeListSlotOff").gameObject.SetActive(true);
			}
			else
			{
				reforgeSlot.Find("ReforgeListSlotOn").gameObject.SetActive(true);
			}

			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 0;
			break;
		case 1:
			ItemCreate.SetActive(true);
			BlackSmithOnOff[2].SetActive(false);
			BlackSmithOnOff[3].SetActive(true);
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 1;
			break;
		case 2:
			ItemReforge.SetActive(true);
			BlackSmithOnOff[4].SetActive(false);
			BlackSmithOnOff[5].SetActive(true);
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 2;
			break;
		case 3:
			ItemBreak.SetActive(true);
			BlackSmithOnOff[6].SetActive(false);
			BlackSmithOnOff[7].SetActive(true);
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 3;
			break;
		case 4:
			ItemSell.SetActive(true);
			BlackSmithOnOff[8].SetActive(false);
			BlackSmithOnOff[9].SetActive(true);
			PrevBtnFlag = Constants.ItemButtonsFlag;
			Constants.ItemButtonsFlag = 4;
			break;
		}
	}

	public void DoneBtn()
	{
	}

	public void ReforgeDoneBtn()
	{
	}
}
