/*
 * Holds the blacksmith screen's selections and turns button presses into popups through
 * PopUpManager. Create and reforge taps copy the touched sprite onto the main image and record its
 * name in ClickImgName, which both CreateButton and ReforgeButton check, so the last tap on either
 * screen counts for both. Break and sell keep a list of chosen item objects. Their buttons show a
 * confirm with the count and subscribe the Yes and No handlers to ButtonManager's static events,
 * and whichever handler runs removes both.
 */
using System.Collections.Generic;
using UnityEngine;

//-------------------------------------------------------------------------------------------
/// <summary> 
/// 대장간(아이템제작/재련/분해/판매) 버튼 씬 관리 클래스
/// </summary>
//-------------------------------------------------------------------------------------------
public class CreateManager : MonoBehaviour {
	//-------------------------------------------------
	//public변수
	public static CreateManager Instance;
    public GameObject CreateMainImg;
	public GameObject ReforgeMainImg;
	public GameObject[] BreakMainImg = new GameObject[8];
	public GameObject[] SellMainImg = new GameObject[8];
	/// <summary>
	/// Sprite name of the last create or reforge tap; null until a tap, which the create and
	/// reforge buttons read as nothing selected.
	/// </summary>
	public string ClickImgName;
	//-------------------------------------------------
	//private변수
	private int TouchItemIndex = -1; //터치한 버튼을 기억해둔다.
	private int BreakCnt = 0;
	private int SellCnt = 0;
	/// <summary>
	/// Item objects chosen for break or sell. A repeat tap does not add the same object again, so
	/// Count matches the number of distinct items.
	/// </summary>
	private List<GameObject> list_BreakSell_Item = new List<GameObject>();
	//-------------------------------------------------


	void Awake(){
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//------------------------------------------------------

	//클릭한 이미지를 기억시켜둠
	private void setClickImg(string imgname)
	{
		ClickImgName = imgname;
	}
	//클릭한 이미지 이름을 리턴한다.
	public string getClickImg()
	{
		return ClickImgName;
	}
	//터치한 아이템 인덱스를 기억시켜둠
	public void setItemIndex(int index)
	{
		TouchItemIndex = index;
	}
	//터치한 아이템 인덱스를 리턴한다.
	public int getItemIndex()
	{
		return TouchItemIndex;
	}
	//------------------------------------------------------
	public void TouchItem(GameObject gameObject) {
		// The main image takes the touched object's sprite, and that same name becomes the
		// remembered selection.
		ClickImgName = null;

		CreateMainImg.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;

		CreateMainImg.SetActive(true);	
		setClickImg(gameObject.GetComponent<UISprite>().spriteName);
	}

	public void ReforgeTouchItem(GameObject gameObject) {		
		ClickImgName = null;
		
		ReforgeMainImg.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;
	
		ReforgeMainImg.SetActive(true);	
		setClickImg(gameObject.GetComponent<UISprite>().spriteName);
	}

	public void BreakSellTouchItem(GameObject gameObject)
	{
		// Tapping an item shows the Select overlay under the same parent; the list keeps the item
		// object, not the overlay.
		gameObject.transform.parent.Find("Select").gameObject.SetActive(true);
		if(!list_BreakSell_Item.Contains(gameObject))
			list_BreakSell_Item.Add(gameObject);
	}

	public void SelectedItem(GameObject gameObject)
	{
		gameObject.SetActive(false);
		// Removes the sibling "Item", matching the object added in BreakSellTouchItem.
		list_BreakSell_Item.Remove(gameObject.transform.parent.Find("Item").gameObject);
	}

	public void CreateButton()
	{
		if(getClickImg()==null)
		{
			// A null selection is checked first; otherwise a missing CreateItem key opens the
			// create confirm with the selected sprite, and a stored one means a create is already
			// under way.
			PopUpManager.Instance.ShowPopup(2, null, "선택된 아이템이 없습니다.", null, null, null,null);
		}
		else if(!PlayerPrefs.HasKey("CreateItem")&&getClickImg()!=null)
		{
			PopUpManager.Instance.ShowPopup(0, "NormalCreate", "제작을 하시겠습니까?", CreateMainImg.GetComponent<UISprite>().spriteName, null, null, null);
			
		}
		else
		{
			PopUpManager.Instance.ShowPopup(2, null, "제작 진행중인 아이템이 있습니다.", null, null, null,null);
		}
	}

	public void ImmCreateButton()
	{
		PopUpManager.Instance.ShowPopup(0, "HIDE", "즉시제작을 하시겠습니까?", CreateMainImg.GetComponent<UISprite>().spriteName, null, null, null);
	}

	public void ReforgeButton()
	{
		if(getClickImg()==null)
		{
			// Reforge confirms only when the WeaponCode key is stored; without it the in-progress
			// message is shown.
			PopUpManager.Instance.ShowPopup(2, null, "선택된 아이템이 없습니다.", null, null, null,null);
			
		}
		else if(PlayerPrefs.HasKey("WeaponCode"))
		{
			PopUpManager.Instance.ShowPopup(0, "NormalReforge", "재련을 하시겠습니까?", ReforgeMainImg.GetComponent<UISprite>().spriteName, null, null, null);
		}
		else
		{
			PopUpManager.Instance.ShowPopup(2, null, "재련 진행중인 아이템이 있습니다.", null, null, null,null);
		}
	}

	public void ImmReforgeButton()
	{
		PopUpManager.Instance.ShowPopup(0, "HIDE", "즉시재련을 하시겠습니까?", ReforgeMainImg.GetComponent<UISprite>().spriteName, null, null, null);
	}

	/// <summary>
	/// Unhooks itself and the Yes handler, so one No press clears this confirm's subscriptions.
	/// </summary>
	public void BreakSellNoButton()
	{
		ButtonManager.NoButtonFunc-=new ButtonManager.NoBtnDel(BreakSellNoButton);
		ButtonManager.YesButtonFunc-=new ButtonManager.YesBtnDel(BreakSellYesButton);
	}

	public void BreakSellYesButton()
	{
		// Each chosen item and its Select overlay are hidden before the list is emptied; the No
		// path leaves the selection as it was.
		for(int i = 0; i < list_BreakSell_Item.Count; i++)
		{
			
			list_BreakSell_Item[i].transform.parent.Find("Select").gameObject.SetActive(false);
			list_BreakSell_Item[i].SetActive(false);
		}
		list_BreakSell_Item.Clear();
		ButtonManager.YesButtonFunc-=new ButtonManager.YesBtnDel(BreakSellYesButton);
		ButtonManager.NoButtonFunc-=new ButtonManager.NoBtnDel(BreakSellNoButton);
	}

	public void BreakButton()
	{
		if(list_BreakSell_Item.Count==0)
		{
			PopUpManager.Instance.ShowPopup(2, null, "선택된 아이템이 없습니다.", null, null, null,null);
		}
		else
		{
			
			// Three chosen items give the text "3개의 아이템을 분해 하시겠습니까?", with the list count at the
			// front.
			string str = list_BreakSell_Item.Count.ToString() + "개의 아이템을 분해 하시겠습니까?";
			PopUpManager.Instance.ShowPopup(0, "DeleAction", str, null, null, null,null);
			
			// The handlers are added after the popup opens and are removed again by whichever of
			// them runs first.
			ButtonManager.NoButtonFunc+=new ButtonManager.NoBtnDel(BreakSellNoButton);
			ButtonManager.YesButtonFunc+=new ButtonManager.YesBtnDel(BreakSellYesButton);
			
		}
	}

	public void SellButton()
	{
		if(list_BreakSell_Item.Count==0)
		{
			PopUpManager.Instance.ShowPopup(2, null, "선택된 아이템이 없습니다.", null, null, null,null);
		}
		else
		{
			
			// Same confirm and handler pair as BreakButton; only the message differs, so Yes hides
			// the chosen items in both cases.
			string str = list_BreakSell_Item.Count.ToString() + "개의 아이템을 판매 하시겠습니까?";
			PopUpManager.Instance.ShowPopup(0, "DeleAction", str, null, null, null,null);

			ButtonManager.NoButtonFunc += new ButtonManager.NoBtnDel(BreakSellNoButton);
			ButtonManager.YesButtonFunc += new ButtonManager.YesBtnDel(BreakSellYesButton);
			
		}
	}




}
