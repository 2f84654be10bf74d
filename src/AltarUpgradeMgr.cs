/*
 * Manages the upgrade panel: it resolves four filter tabs by hierarchy path and keeps exactly one
 * highlighted, shows a preview sprite for the tapped character, and checks that selection before
 * raising the upgrade popup. Whether an upgrade is running is the upgrade background's visibility,
 * seeded on wake from the UpgradeChar key, set by UpgradeOff and cleared with the key by the done
 * button.
 */
using UnityEngine;

public class AltarUpgradeMgr : MonoBehaviour {
	
	public static AltarUpgradeMgr instance = null;
	
	private AltarMgr _AltarMgrSceneMgr = null;
	
	
	#region 탭
	public GameObject _AltarUpgradeBack = null;
	public GameObject _UpgradePan = null;
	
	[HideInInspector]
	private GameObject AllTap_on = null;
	[HideInInspector]
	private GameObject AllTap_off = null;
	[HideInInspector]
	private GameObject AtkTap_on = null;
	[HideInInspector]
	private GameObject AtkTap_off = null;
	[HideInInspector]
	private GameObject DefTap_on = null;
	[HideInInspector]
	private GameObject DefTap_off = null;
	[HideInInspector]
	private GameObject SupTap_on = null;
	[HideInInspector]
	private GameObject SupTap_off = null;
	#endregion
	
	//캐릭터 승급시 타입
	private GameObject _CharTemp = null;
	
	public GameObject _CharUpgradeBG;
	
	//터치하고 있는지
	private bool _bTouchChar = false;
	//터치 캐릭터이름
	private string _TouchCharName = null;
	
	void Awake()
	{

		if( instance == null )
		{
			instance = this;
		}
		else if( instance != this )
		{
			Destroy( gameObject );
		}
		TapInit();
		_CharTemp = _AltarUpgradeBack.transform.Find("UpgradeMain").Find("UpgradeCharTemp").gameObject;
		if(!PlayerPrefs.HasKey("UpgradeChar"))
		{
			_CharUpgradeBG.SetActive(false);
		}
		else
		{
			_CharUpgradeBG.SetActive(true);
		}
	}
	
	private void TapInit()
	{
		// Each _on object is a child of its _off object, so an _on highlight only shows while its
		// _off tab is active; a missing path makes .gameObject throw.
		AllTap_on = _UpgradePan.transform.Find("Taps").Find("All_Tap_off").Find("All_Tap_on").gameObject;
		AllTap_off = _UpgradePan.transform.Find("Taps").Find("All_Tap_off").gameObject;
		AtkTap_on = _UpgradePan.transform.Find("Taps").Find("Atk_Tap_off").Find("Atk_Tap_on").gameObject;
		AtkTap_off = _UpgradePan.transform.Find("Taps").Find("Atk_Tap_off").gameObject;
		DefTap_on = _UpgradePan.transform.Find("Taps").Find("Def_Tap_off").Find("Def_Tap_on").gameObject;
		DefTap_off = _UpgradePan.transform.Find("Taps").Find("Def_Tap_off").gameObject;
		SupTap_on = _UpgradePan.transform.Find("Taps").Find("Sup_Tap_off").Find("Sup_Tap_on").gameObject;
		SupTap_off = _UpgradePan.transform.Find("Taps").Find("Sup_Tap_off").gameObject;
		// Starts with the All tab highlighted and every tab visible.
		AllTap_on.SetActive(true);
		AllTap_off.SetActive(true);
		AtkTap_on.SetActive(false);
		AtkTap_off.SetActive(true);
		DefTap_on.SetActive(false);
		DefTap_off.SetActive(true);
		SupTap_on.SetActive(false);
		SupTap_off.SetActive(true);
	}
	
	/// <summary>
	/// Clears every highlight, including All, so each Touch method must call it before lighting its
	/// own tab.
	/// </summary>
	private void AllFalse()
	{
		AllTap_on.SetActive(false);
		AtkTap_on.SetActive(false);
		DefTap_on.SetActive(false);
		SupTap_on.SetActive(false);
	}
	
	// Use this for initialization
	public void Init(AltarMgr mgr) {
		_AltarMgrSceneMgr = mgr;
	}
	
	//전체
	public void TouchAll()
	{
		AllFalse();
		AllTap_on.SetActive(true);
		
	}
	//공격
	public void TouchAtk()
	{
		AllFalse();
		AtkTap_on.SetActive(true);
	}
	//방어
	public void TouchAllDef()
	{
		AllFalse();
		DefTap_on.SetActive(true);
	}
	//보조
	public void TouchAllSup()
	{
		AllFalse();
		SupTap_on.SetActive(true);
	}
	
	public void UpgradeExitbtn()
	{
		_AltarUpgradeBack.SetActive(false);
	}
	
	public void setTouchChar(string charname) {
		_TouchCharName = charname;
	}
	
	string getTouchChar() {
		return _TouchCharName;
	}
	
	//캐릭터 터치시
	public void TouchChar()
	{
		// On the second tap the sprite and selection are both cleared, even if another character
		// was tapped, so tapping A then B leaves nothing selected.
		if( _bTouchChar )
		{
			setTouchChar(null);
			_CharTemp.GetComponent<UISprite>().spriteName = null;
			_CharTemp.SetActive(false);
			_bTouchChar = false;
		}
		else if( !_bTouchChar )
		{
			_CharTemp.SetActive(true);
			// The preview uses the stored name, so setTouchChar must run before this toggle.
			_CharTemp.GetComponent<UISprite>().spriteName = getTouchChar();
			_bTouchChar = true;
		}
	}
	
	//캐릭터 승급시
	public void UpgradeButton()
	{
		// The last branch runs when a character is selected while an upgrade is in progress.
		if(getTouchChar() == null){
			PopUpManager.Instance.ShowPopup(2
												, null
												, "선택된 캐릭터가 없습니다."
												, null
												, null);
		} else if(!_CharUpgradeBG.activeSelf) {
			// Passes the preview's sprite name, which matches the stored selection, along with the
			// NormalUpgrade and Altar tags.
			PopUpManager.Instance.ShowPopup(0
												, "NormalUpgrade"
												, "캐릭터 등급업을 진행하시겠습니까?"
												, _CharTemp.GetComponent<UISprite>().spriteName
												, "Altar");
		} else {
			PopUpManager.Instance.ShowPopup(2
												, null
												, "캐릭터 등급업을 진행중인 캐릭터가 있습니다."
												, null
												, null);
		}
	}
	
	/// <summary>
	/// Hides the panel and shows the background, which UpgradeButton then treats as an upgrade in
	/// progress.
	/// </summary>
	public void UpgradeOff()
	{
		
		_AltarUpgradeBack.SetActive(false);
		_CharUpgradeBG.SetActive(true);
	}
	
	public void DoneBtnFunc()
	{
		PlayerPrefs.DeleteKey("UpgradeChar");
		_CharUpgradeBG.SetActive(false);
	}
}
