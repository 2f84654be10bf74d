/// <summary>
/// Popup_Type values for PopUpManager.ShowPopup; each is the index of its slot in PopUpManager.
/// </summary>
public static class PopUp_Type
{
	public const int TW_NO = 0;		//확인, 취소 버튼
	public const int OK = 1;		//확인 버튼
	public const int OK_ITEM = 3;	//아이템 그림과 버튼
}
