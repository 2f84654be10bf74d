/*
 * Keeps touch state for three lanes, left, center and right, as parallel sets of fields. Each lane
 * has its own long-block object, current object, light, touch flags and effect flag, and the scene
 * manager is supplied through Init.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {
	NewGameSceneMgr _gameSceneMgr;
	BattleManager battleMgr;
	GameObject L_TouchLongBlock;
	GameObject C_TouchLongBlock;
	GameObject R_TouchLongBlock;
	GameObject L_CurrentObj, C_CurrentObj, R_CurrentObj;
	GameObject L_LIght,C_LIght,R_LIght;
	float maxNum = 40;
	bool L_TouchUpDown = false;
	bool C_TouchUpDown = false;
	bool R_TouchUpDown = false;

	bool L_LongTouchOn = false;
	bool C_LongTouchOn = false;
	bool R_LongTouchOn = false;

	bool L_TabTouchOn = false;
	bool C_TabTouchOn = false;
	bool R_TabTouchOn = false;

	public string L_Label;
	public string C_Label;
	public string R_Label;

	float L_LogNoteSec = 0;
	float C_LogNoteSec = 0;
	float R_LogNoteSec = 0;
	/// <summary>
	/// Tap timers exist only for the left and right lanes; the center lane has none.
	/// </summary>
	float R_TabNoteSec = 0;
	float L_TabNoteSec = 0;

	public float tempLongHeight;

	bool L_effectOn;
	bool C_effectOn;
	bool R_effectOn;

	/// <summary>
	/// Stores the scene manager reference. It has to run before any code that uses _gameSceneMgr.
	/// </summary>
	public void Init(NewGameSceneMgr mgr){
		_gameSceneMgr = mgr;
	}
	public void _NomalblockEffect(GameObject obj)
	{
	}

	public void _NomalblockTouch(GameObject obj)
	{
	}
	public void _TapblockTouch(GameObject obj) {
	}

	public void _LongblockTouchOn(GameObject obj)
	{
	}
	public void _LongblockTouchOff(GameObject obj)
	{
	}
	public void _SkillblockTouch(GameObject obj)
	{
	}

}
