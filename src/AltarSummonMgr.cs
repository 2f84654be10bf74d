/*
 * Manages the summon panel: a character tap toggles the puzzle view and remembers the tapped name,
 * and the summon button checks that selection and whether a summon already shows as running before
 * raising a popup. The running state is the summon background's visibility, seeded on wake from
 * the SummonChar key and cleared by the done button.
 */
using UnityEngine;

public class AltarSummonMgr : MonoBehaviour {
	
	public static AltarSummonMgr instance = null;
	
	private AltarMgr _AltarMgrSceneMgr = null;
	private GameObject _CharPuzzle = null;
	
	public GameObject _AltarSummonBack = null;
	public GameObject _CharSummonBG = null;
	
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
		// Find returns null for a missing child, so a changed hierarchy makes .gameObject throw
		// here.
		_CharPuzzle = _AltarSummonBack.transform.Find("SummonPan").Find("Puzzles").gameObject;
		
		if(!PlayerPrefs.HasKey("SummonChar"))
		{
			_CharSummonBG.SetActive(false);
		}
		else
		{
			_CharSummonBG.SetActive(true);
		}
	}
	// Use this for initialization
	public void Init(AltarMgr mgr) {
		_AltarMgrSceneMgr = mgr;
	}
	
	public void SummonExitbtn()
	{
		_AltarSummonBack.SetActive(false);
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
		// A tap while selected clears the name and hides the puzzle even when it lands on another
		// character, so that tap ends with nothing selected.
		if( _bTouchChar )
		{
			setTouchChar(null);
			_CharPuzzle.SetActive(false);
			_bTouchChar = false;
		}
		else if( !_bTouchChar )
		{
			_CharPuzzle.SetActive(true);
			_bTouchChar = true;
		}
	}
	
	//캐릭터 소환
	public void SummonButton()
	{
		// The final else runs when a character is selected while a summon is in progress.
		if(getTouchChar() == null){
			PopUpManager.Instance.ShowPopup(2
												, null
												, "선택된 캐릭터가 없습니다."
												, null
												, null);
		} else if(!_CharSummonBG.activeSelf) {
			PopUpManager.Instance.ShowPopup(0
												, "NormalSummon"
												, "캐릭터소환을 하시겠습니까?"
												, null
												, null);
		} else {
			PopUpManager.Instance.ShowPopup(2
												, null
												, "캐릭터소환 진행중인 캐릭터가 있습니다."
												, null
												, null);
		}
	}
	
	/// <summary>
	/// Hides the panel and puzzle and shows the background, which SummonButton then reads as a
	/// summon in progress.
	/// </summary>
	public void SummonOff()
	{
		_AltarSummonBack.SetActive(false);
		_CharPuzzle.SetActive(false);
		_CharSummonBG.SetActive(true);
	}
	
	public void DoneBtnFunc()
	{
		PlayerPrefs.DeleteKey("SummonChar");
		_CharSummonBG.SetActive(false);
	}
}
