using UnityEngine;
using System;

public class ShowPopup : Popup {

	public  UILabel lblText; // text

	[SerializeField]
	private GameObject OneButton; // buton 이 하나면 활성화
	private BoxCollider2D oneBtnCollider; // OneButton - 하위 배경 BoxCollider2D

	[SerializeField]
	private GameObject TwoButton; // button 이 두개면 활성화
	private BoxCollider2D[] twoBtnCollider; // TwoButton - 하위 상속 된 모든 BoxCollider2D

    
	
	Action<bool>	callBack_ok;	// OK 선택 시
	Action<bool>    callBack_cancel; // Cancel 선택 시
    
    public void InitPopup() {

        Init();
        
		// 초기 화면 셋팅
		oneBtnCollider = DefineClass.FindChildOfName(transform, "One").GetComponentInChildren<BoxCollider2D>();
		twoBtnCollider = DefineClass.FindChildOfName(transform, "Two").GetComponentsInChildren<BoxCollider2D>();


    }

	//@brief		창 열기
	//@param [str]			띄울 텍스트
	//@param [btnOk]		버튼 클릭 시 발생할 콜백 함수 
	//@param if defined : CanCel 버튼 활성화 + callBack
	//					   undefined : OK 버튼 활성화
	public void Show(string str="" , Action<bool> btnOk = null, Action<bool> btnCancel = null )
	{
        // 최초 활성화
        oneBtnCollider.enabled = true;
        // Re-enables the colliders that BtnOk and BtnCancel turned off, so a reused popup accepts
        // taps again.
        twoBtnCollider[0].enabled = true;
        twoBtnCollider[1].enabled = true;

        //call backs 초기화
        callBack_ok = callBack_cancel = null;

        //set CallBack fuctions

        callBack_ok = btnOk;
		callBack_cancel = btnCancel;

		//버튼이 1개일때
		if( callBack_cancel == null )
	    {
			OneButton.SetActive(true);
			TwoButton.SetActive(false);
		}
	    else
	    {
			OneButton.SetActive(false);
			TwoButton.SetActive(true);
		}
		//text
		lblText.text = str;
		base.Show();

	}

	//@brief		창 닫기  + 콜백
	public void BtnOk()
	{
        // Turning the colliders off first stops a second tap from running the callback twice while
        // the popup closes.
        oneBtnCollider.enabled = false;
        twoBtnCollider[0].enabled = false;
        twoBtnCollider[1].enabled = false;


        if ( callBack_ok != null )
		 callBack_ok.Invoke(true); // 클래스 호출시 메모리에 넣어준것을 호출.
		Close();
	}

	//@brief		창 닫기  + 콜백
	public void BtnCancel()
	{
        oneBtnCollider.enabled = false;
        twoBtnCollider[0].enabled = false;
        twoBtnCollider[1].enabled = false;

        if ( callBack_cancel != null )
		 callBack_cancel.Invoke(true);
		Close();
	}

}
