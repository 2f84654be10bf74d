/*
 * Keeps the stage selection count and three lane flags for the left, center and right lines. Awake
 * finds the StageInfo and CharItemChoiceInfo children under _StageWindowRoot, which must be
 * assigned, and sets the count to 3. Start then marks all three lanes as on.
 */
using UnityEngine;


public class IngameSeverManager : MonoBehaviour 
{
	//스테이지의 총 세줄 중 몇줄 캐릭터 나올지 정하는게임
	//최대 3줄, 최소 1줄
	public static IngameSeverManager Instance;
	public GameObject _StageWindowRoot;

	GameObject _StageInfo;
	GameObject _CharStageInfo;
	GameObject _CharItemChoiceInfo;
	
	int _SelectCnt;			//내가 고른 줄수 

	bool _Left;
	bool _Center;
	bool _Right;

	void Awake ()
	{
		Instance = this;
		_StageInfo = _StageWindowRoot.transform.Find("StageInfo").gameObject;
		_CharItemChoiceInfo = _StageWindowRoot.transform.Find("CharItemChoiceInfo").gameObject;
		_SelectCnt = 3;
		_Left = false;
		_Center = false;
		_Right = false;
	}

	void Start ()
	{	
		_Left = true;
		_Center = true;
		_Right = true;
	}

	void Update ()
	{
	}

	void setSelectCnt(int i)
	{
		_SelectCnt = i;
	}

	/// <summary>
	/// Returns 3 unless the count has been changed since Awake.
	/// </summary>
	public int getSelectCnt()
	{
		return _SelectCnt;
	}
}
