/*
 * Sets up the altar scene's top-level UI: it opens on the main or arrangement panel according to a
 * shared flag, creates the upgrade and summon managers and hands each a reference to itself, then
 * restores three saved position choices from PlayerPrefs. Button handlers switch panels, return to
 * the lobby through the loading scene and flip the paired position buttons, saving each choice so
 * it survives reloads.
 */
using UnityEngine;

public class AltarMgr : MonoBehaviour {
	
	

	[HideInInspector]
	public AltarUpgradeMgr upgradeMgr = null;
	[HideInInspector]
	public AltarSummonMgr summonMgr = null;
	public static AltarMgr instance = null;
	
	public GameObject _AltarMainBack = null;
	public GameObject _AltarUpgradeBack = null;
	public GameObject _AltarSummonBack = null;
	public GameObject _ArrangementBack = null;
	public GameObject _CharacterBack = null;
	public string SaveCharUpgrade_Name = null;
	public string SaveCharSummon_Name = null;
	
	public GameObject but_0;
	public GameObject but_1;
	public GameObject but_2;
	public GameObject but_3;
	public GameObject but_4;
	public GameObject but_5;

	void Awake()
	{

		if( instance == null )
		{
			instance = this;
		}
		else if( instance != this )
		{
			// Destroy is deferred to frame end, so a duplicate still runs the code below.
			Destroy( gameObject );
		}
		// Any flag value other than 0 or 1 leaves both panels as placed in the scene.
		if(Constants.AltarButtonsFlag == 0){
			_AltarMainBack.SetActive(true);
			_ArrangementBack.SetActive(false);
		} else if(Constants.AltarButtonsFlag == 1){
			_ArrangementBack.SetActive(true);
			_AltarMainBack.SetActive(false);
		}
		Init();
	}
	// Use this for initialization
	void Start () {
	}
	
	private void Init(){

		// Runs after the flag check above, so it keeps the main panel hidden when flag 1 hid it.
		_AltarMainBack.SetActive(Constants.AltarButtonsFlag != 1);
			
		upgradeMgr = new AltarUpgradeMgr(); // 캐릭터 등급상승
		summonMgr = new AltarSummonMgr(); // 캐릭터 소환
		upgradeMgr.Init( this );
		summonMgr.Init( this );
		// A missing key is seeded with 3 without calling But_3, so on the first run the buttons
		// keep their scene state.
		if(PlayerPrefs.HasKey("CharPos_L")){
			if(PlayerPrefs.GetInt("CharPos_L") == 0){
				But_0();
			} else if(PlayerPrefs.GetInt("CharPos_L") == 3){
				But_3();
			}
		} else {
			PlayerPrefs.SetInt("CharPos_L", 3);
		}

		if(PlayerPrefs.HasKey("CharPos_C")){
			if(PlayerPrefs.GetInt("CharPos_C") == 1){
				But_1();
			} else if(PlayerPrefs.GetInt("CharPos_C") == 4){
				But_4();
			}
		} else {
			// 2 matches neither 1 nor 4, so later loads leave but_1 and but_4 as placed until one
			// of them is clicked.
			PlayerPrefs.SetInt("CharPos_C", 2);
		}

		if(PlayerPrefs.HasKey("CharPos_R")){
			if(PlayerPrefs.GetInt("CharPos_R") == 2){
				But_2();
			} else if(PlayerPrefs.GetInt("CharPos_R") == 5){
				But_5();
			}
		} else {
			PlayerPrefs.SetInt("CharPos_R", 5);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 #region Button
	     public void GotoLobby()
     {
     	// Stores the lobby target in LoadManager's static fields, then loads the loading scene
     	// with a black fade.
     	LoadManager.SceneName = "LobbyScene";
  		LoadManager.Type = 1;
     	Singleton<SceneManager>.Instance.LoadLevel(
			"LoadingScene", null, SceneManager.Transition.FadeInOutBlack
		);	
     }
     /// <summary>
     /// Each Goto method shows one panel and hides the other three; the main panel is never touched
     /// here.
     /// </summary>
     public void GotoUpgrade()
     {
		_AltarUpgradeBack.SetActive(true);
   		_AltarSummonBack.SetActive(false);
    	_CharacterBack.SetActive(false);
		_ArrangementBack.SetActive(false);
     }
         public void GotoSummon()
     {
		_AltarSummonBack.SetActive(true);
   		_AltarUpgradeBack.SetActive(false);
    	_CharacterBack.SetActive(false);
		_ArrangementBack.SetActive(false);
     }
         public void GotoSellBreak()
     {
		_CharacterBack.SetActive(true);
   		_AltarUpgradeBack.SetActive(false);
    	_AltarSummonBack.SetActive(false);
		_ArrangementBack.SetActive(false);
     }
     
     /// <summary>
     /// Each handler shows its button, hides its partner and saves its own number under the shared
     /// key, for example 0 for left here.
     /// </summary>
     public void But_0(){
     	but_0.SetActive(true);
     	but_3.SetActive(false);
	     PlayerPrefs.SetInt("CharPos_L", 0);
     }
          public void But_1(){
     	but_1.SetActive(true);
     	but_4.SetActive(false);
	     PlayerPrefs.SetInt("CharPos_C", 1);
     }
          public void But_2(){
     	but_2.SetActive(true);
     	but_5.SetActive(false);
	     PlayerPrefs.SetInt("CharPos_R", 2);
     }
          public void But_3(){
     	but_3.SetActive(true);
     	but_0.SetActive(false);
	     PlayerPrefs.SetInt("CharPos_L", 3);

     }
          public void But_4(){
     	but_4.SetActive(true);
     	but_1.SetActive(false);
	     PlayerPrefs.SetInt("CharPos_C", 4);
     }
          public void But_5(){
     	but_5.SetActive(true);
     	but_2.SetActive(false);
	     PlayerPrefs.SetInt("CharPos_R", 5);
     }
     #endregion
}
