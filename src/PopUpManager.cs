/*
 * Shows one of four popup panels under a shared root and hides them again. Awake caches the panels
 * in ChildList, where the index equals the popup type, and hides everything. show_intro and
 * ShowPopup fill one panel's text or sprites, show the root and scale the panel in from zero with
 * an overshooting curve. The *_event methods rewire an Okay_Button's click list so that the
 * caller's named method runs and then HidePopup. ChoiceYes and ChoiceNo record ButtonState and
 * notify ButtonManager, and ChoiceYes also consumes the callback stored by show_intro.
 */
using System;
using UnityEngine;

public class PopUpManager : MonoBehaviour 
{
	public static class PopupType { public const int GOLD = 1; }

	/// <summary>
	/// Assigned in Awake, so it is null until then and refers to whichever instance woke last.
	/// </summary>
	public static PopUpManager Instance;
	/// <summary>
	/// Tag passed to ShowPopup (null after show_intro), readable through getPopupState so callers
	/// can tell which popup is answering.
	/// </summary>
	string PopState;

	/// <summary>
	/// 1 after ChoiceYes, 0 after ChoiceNo, and 0 before any choice.
	/// </summary>
	int ButtonState;
	
	public GameObject PopupRoot;
	
	/// <summary>
	/// Index 0 is TwoButton_pan, 1 OneButton_pan, 2 NoneButton_pan and 3 TwoButton_Img_pan,
	/// matching Popup_Type in ShowPopup.
	/// </summary>
	Transform[] ChildList;


	Action<bool> show_introOk;
 
	public float duration = 0.2f;
	public float startDelay = 0.2f;
 
	Vector3 scaleTo = new Vector3(1, 1, 1);
	/// <summary>
	/// Rises from 0 to 1.2 at 70% of the tween and settles at 1, so with scaleTo (1,1,1) the panel
	/// swells to 120% before settling at full size.
	/// </summary>
	AnimationCurve animationCurve = new AnimationCurve(
		new Keyframe(0, 0, 0, 1),
		new Keyframe(0.7f, 1.20f, 1, 1),
		new Keyframe(1, 1, 1, 0));

	void Awake () {
		Instance = this;
		ChildList = new Transform[4];
		// Each lookup must succeed: a missing child makes Find return null, and reading .transform
		// then throws.
		ChildList[0] = PopupRoot.transform.Find("TwoButton_pan").transform;
		ChildList[1] = PopupRoot.transform.Find("OneButton_pan").transform;
		ChildList[2] = PopupRoot.transform.Find("NoneButton_pan").transform;
		ChildList[3] = PopupRoot.transform.Find("TwoButton_Img_pan").transform;
		// Starts every panel at zero scale, which the first show tween grows from.
		setDisable ();
	}

	/// <summary>
	/// Uses only the one-button panel and does not hide the others first.
	/// </summary>
	public void show_intro( string Popup_txt , Action<bool> _ok ){
		
		ChildList[1].gameObject.SetActive(true);
		ChildList[1].Find("OneButton_Label").GetComponent<UILabel>().text = Popup_txt;
		PopupRoot.SetActive(true);
		
		TweenScale tween = TweenScale.Begin( ChildList[1].gameObject , duration , scaleTo);
		tween.duration = duration;
		tween.delay = startDelay;
		tween.animationCurve = animationCurve;
		setPopupState( null );

		// Kept until ChoiceYes next runs, which calls it once with true and then clears it.
		show_introOk = _ok;

	}
	/// <summary>
	/// Popup_Type picks the branch and the ChildList entry; a value outside 0 to 3 matches no
	/// branch and fails when ChildList is indexed for the tween.
	/// </summary>
	public void ShowPopup( int Popup_Type = 0, string Popup_State = null,string Popup_txt = null, string _SpriteName = null , string _AtlasName = null, 
	                      string _ItemName = null, string _Item_Info = null )
	{
	
		if( Popup_Type == 0 ){
			ChildList[Popup_Type].gameObject.SetActive(true);
			ChildList[Popup_Type].Find("TwoButton_Label").GetComponent<UILabel>().text = Popup_txt;
			
			
			if(_AtlasName != null){
				// The atlas is loaded from Resources under "Atlas/<name>".
				string loadatlas = "Atlas/" + _AtlasName;
				ChildList[Popup_Type].Find("CreateMain").Find("TempImg").GetComponent<UISprite>().atlas 
						 = Resources.Load( loadatlas, typeof( UIAtlas ) ) as UIAtlas;
			}
			// With a sprite, the image block is shown and the label moves down to y = -30; without
			// one, the image is cleared and hidden and the label sits at y = 58.
			if( _SpriteName != null){
				ChildList[Popup_Type].Find("CreateMain").Find("TempImg").GetComponent<UISprite>().spriteName = _SpriteName;
				ChildList[Popup_Type].Find("CreateMain").gameObject.SetActive(true);
				ChildList[Popup_Type].Find("TwoButton_Label").localPosition = new Vector3(3,-30,0);
			}else{
				ChildList[Popup_Type].Find("CreateMain").Find("TempImg").GetComponent<UISprite>().spriteName = null;
				ChildList[Popup_Type].Find("CreateMain").gameObject.SetActive(false);
				ChildList[Popup_Type].Find("TwoButton_Label").localPosition = new Vector3(3,58,0);
			}
		}else if(Popup_Type == 1){
			
			ChildList[Popup_Type].gameObject.SetActive(true);
			ChildList[Popup_Type].Find("OneButton_Label").GetComponent<UILabel>().text = Popup_txt;
			
		}else if(Popup_Type == 2){
			
			ChildList[Popup_Type].gameObject.SetActive(true);
			ChildList[Popup_Type].Find("NoneButton_Label").GetComponent<UILabel>().text = Popup_txt;
			
			// The no-button panel has nothing to click, so it hides itself after 1 second.
			Invoke("HidePopup", 1.0f);
		}else if(Popup_Type == 3 ){
			ChildList[Popup_Type].gameObject.SetActive(true);
			
			string loadatlas = "Atlas/" + _AtlasName;
			
			if( _AtlasName != null){
				ChildList[Popup_Type].Find("Item_Info").Find("Item").GetComponent<UISprite>().atlas 
					= Resources.Load( loadatlas, typeof( UIAtlas ) ) as UIAtlas;
			}
			if( _SpriteName != null){
				ChildList[Popup_Type].Find("Item_Info").Find("Item").GetComponent<UISprite>().spriteName = _SpriteName;
				
			}
			// A null name or info leaves whatever text the panel showed last time.
			if( _ItemName != null){
				ChildList[Popup_Type].Find("InfoLabel").Find("Item_Name").GetComponent<UILabel>().text = _ItemName;
			}
			if( _Item_Info != null ){
				ChildList[Popup_Type].Find("InfoLabel").Find("Item_Info").GetComponent<UILabel>().text = _Item_Info;
			}
			
		}
		
		PopupRoot.SetActive(true);
		
		// Scales from the panel's current scale, which is zero after setDisable, up to scaleTo
		// after startDelay.
		TweenScale tween = TweenScale.Begin( ChildList[Popup_Type].gameObject , duration , scaleTo);
		tween.duration = duration;
		tween.delay = startDelay;
		tween.animationCurve = animationCurve;
		setPopupState( Popup_State );
	}
	
	public void OneButOk_event( MonoBehaviour target, string methodName , int value = 0 )
	{
		// Clearing first keeps handlers from earlier calls from stacking, and adding HidePopup
		// last makes the caller's method run before the popup closes.
		ChildList[1].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Clear();
		EventDelegate Ewin2 = new EventDelegate();
		Ewin2.Set(target, methodName);
		ChildList[1].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
		
		Ewin2 = new EventDelegate();
		Ewin2.Set( this ,"HidePopup");
		ChildList[1].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
	}
	
	public void TwoButOk_envent( MonoBehaviour target, string methodName ){
		
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Clear();
		EventDelegate Ewin2 = new EventDelegate();
		Ewin2.Set(target, methodName);
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
		
		Ewin2 = new EventDelegate();
		Ewin2.Set( this ,"HidePopup");
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
	}
	
	/// <summary>
	/// The int goes into the delegate's first parameter slot, so methodName must take a parameter
	/// there. A call with exactly three arguments binds here rather than to the four-int overload,
	/// because C# prefers the overload that needs no default values.
	/// </summary>
	public void TwoButOk_envent( MonoBehaviour target, string methodName , int value = 0 ){
		
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Clear();
		EventDelegate Ewin2 = new EventDelegate();
		Ewin2.Set( target, methodName );
		Ewin2.parameters[0].value = value;
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
		
		Ewin2 = new EventDelegate();
		Ewin2.Set( this ,"HidePopup");
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
	}
	
	public void TwoButOk_envent( MonoBehaviour target, string methodName , int value1 = 0, int value2 = 0 ,int value3 = 0, int value4 = 0)
	{
		
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Clear();
		EventDelegate Ewin2 = new EventDelegate();
		Ewin2.Set(target, methodName);
		Ewin2.parameters[0].value = value1;
		Ewin2.parameters[1].value = value2;
		Ewin2.parameters[2].value = value3;
		Ewin2.parameters[3].value = value4;
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
		
		Ewin2 = new EventDelegate();
		Ewin2.Set( this ,"HidePopup");
		ChildList[0].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
	}
	
	/// <summary>
	/// Same wiring for the image panel at index 3, passing one int.
	/// </summary>
	public void TwoButOK_event(MonoBehaviour target, string methodName, int value = 0)
	{
		ChildList[3].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Clear();
		EventDelegate Ewin2 = new EventDelegate();
		Ewin2.Set(target, methodName);
		Ewin2.parameters[0].value = value;
		ChildList[3].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
		
		Ewin2 = new EventDelegate();
		Ewin2.Set( this ,"HidePopup");
		ChildList[3].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
	}
	
	/// <summary>
	/// Passes two strings into the target's first and second parameter slots.
	/// </summary>
	public void TwoButOK_event( MonoBehaviour target , string methodName , string itemname = "", string itemcode = ""){
		ChildList[3].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Clear();
		EventDelegate Ewin2 = new EventDelegate();
		Ewin2.Set(target, methodName);
		Ewin2.parameters[0].value = itemname;
		Ewin2.parameters[1].value = itemcode;
		ChildList[3].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2 );
		
		Ewin2 = new EventDelegate();
		Ewin2.Set( this ,"HidePopup");
		ChildList[3].Find("Okay_Button").GetComponent<UIEventTrigger>().onClick.Add( Ewin2);
		
	}
	
	void setPopupState( string Popup_State ){
		PopState = Popup_State;
	}
	
	public string getPopupState(){
		return PopState;
	}
	
	public void ChoiceYes()
	{
		// Set before notifying ButtonManager so that it can read the new value through
		// GetButtonState.
		ButtonState = 1;
		ButtonManager.Instance.ButtonSate();

		if( show_introOk != null ){
			// The field is cleared before the call, so a callback that calls show_intro again
			// keeps its new callback.
			Action<bool> introOk = show_introOk;
			show_introOk = null;
			introOk(true);
		}

	}
	
	/// <summary>
	/// Leaves any pending show_intro callback in place, so it is never called with false and waits
	/// for a later ChoiceYes.
	/// </summary>
	public void ChoiceNo()
	{
		ButtonState =0;
		ButtonManager.Instance.ButtonSate();
	}
	
	public int GetButtonState()
	{
		return ButtonState;
	}
	
	/// <summary>
	/// Zero scale plus deactivation puts every panel back in the state the show tweens expect.
	/// </summary>
	void setDisable(){

		for (int i = 0; i < ChildList.Length; i++) {
			ChildList[i].transform.localScale = new Vector3( 0, 0, 0);
			ChildList[i].gameObject.SetActive(false);
		}
		PopupRoot.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Called by name from the button delegates and from Invoke, so renaming it breaks those string
	/// lookups.
	/// </summary>
	public void HidePopup()
	{
		setDisable();
	}
	
}
