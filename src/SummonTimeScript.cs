/*
 * Once a second, compares the SummonFinishTime string from PlayerPrefs with the current time and
 * shows either the remaining seconds with the quick button or a finished message with the done
 * button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SummonTimeScript : MonoBehaviour {
	
	private UILabel getUilabelComp;
	public GameObject DoneBtn;
	public GameObject QuickBtn;
	
	private bool Stop = true;
	// Use this for initialization
	void Awake () {
		getUilabelComp = gameObject.GetComponent<UILabel>();
	}
	void Start () {

	}
	void OnEnable()
	{
		// Starts a fresh loop on each enable; Unity stops the previous one when the GameObject is
		// deactivated.
		StartCoroutine(TimeCount());
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public IEnumerator TimeCount()
	{
		while(Stop)
		{
			CreateCheckTime();
			yield return new WaitForSeconds(1f);
		}
	}
	
	public void CreateCheckTime()
	{
		string TimeFinObj = PlayerPrefs.GetString("SummonFinishTime");
		
		TimeSpan getDurationCoolTime = DateTime.Parse(TimeFinObj) - DateTime.Now;
		
		if( getDurationCoolTime.TotalSeconds < 0 )
		{
			getUilabelComp.text = "소환이 완료 되었습니다.";
			QuickBtn.SetActive(false);
			DoneBtn.SetActive(true);
		}
		else
		{
			QuickBtn.SetActive(true);
			DoneBtn.SetActive(false);
			// Seconds are truncated, so 89.6 shows 89; exactly 0 still counts as remaining.
			getUilabelComp.text = "남은 시간 : " +  ((int)getDurationCoolTime.TotalSeconds).ToString() + "초";
		}
		
	}
}
