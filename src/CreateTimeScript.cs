/*
 * Shows a once-a-second countdown on a UILabel for the create or reforge job whose finish time is
 * stored in PlayerPrefs, chosen by the object's name, and switches between the quick and done
 * buttons. Enabling the object starts the loop, which runs while Stop stays true.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

//-------------------------------------------------------------------------------------------
/// <summary> 
/// 대장간 제작/재련 label 스크립트
/// </summary>
//-------------------------------------------------------------------------------------------
public class CreateTimeScript : MonoBehaviour {

	//-------------------------------------------------
	//private 변수
	UILabel getUilabelComp;
	public GameObject DoneBtn;
	public GameObject QuickBtn;

	private bool Stop = true;
	//-------------------------------------------------

	void Awake()
	{
		getUilabelComp = gameObject.GetComponent<UILabel>();
	}

	void Start () {

	}

	void OnEnable()
	{
		// Each enable starts a new loop; Unity stops it when the object is deactivated.
		StartCoroutine(TimeCount());
	}

	void Update () {

	}

	//코루틴
	public IEnumerator TimeCount()
	{
		while(Stop)
		{
			CreateCheckTime();
			yield return new WaitForSeconds(1);
		}
	}

	public void CreateCheckTime()
	{
		if(gameObject.name == "ItemLabel_0")
		{
			string nowtime = PlayerPrefs.GetString("CreateFinishTime");
			// The stored text must be a date and time that DateTime.Parse accepts; it is compared
			// against local DateTime.Now.
			DateTime targettime = DateTime.Parse(nowtime.ToString());
			TimeSpan timedistance = targettime - DateTime.Now;
			if(timedistance.TotalSeconds < 0)
			{
				getUilabelComp.text = "제작이 완료 되었습니다.";
				QuickBtn.SetActive(false);
				DoneBtn.SetActive(true);
			}
			else
			{
				QuickBtn.SetActive(true);
				DoneBtn.SetActive(false);
				// Remaining time is truncated to whole seconds, so 12.7 seconds shows 12; once it
				// turns negative the label reads done and DoneBtn replaces QuickBtn.
				getUilabelComp.text = "남은 시간 : " + (int)timedistance.TotalSeconds + "초";
			}
		}

		if(gameObject.name == "ItemLabel_1")
		{
			string nowtime = PlayerPrefs.GetString("ReforgeFinishTime");
			DateTime targettime = DateTime.Parse(nowtime.ToString());
			TimeSpan timedistance = targettime - DateTime.Now;
			if(timedistance.TotalSeconds < 0)
			{
				getUilabelComp.text = "재련이 완료 되었습니다.";
				QuickBtn.SetActive(false);
				DoneBtn.SetActive(true);
			}
			else
			{
				QuickBtn.SetActive(true);
				DoneBtn.SetActive(false);
				getUilabelComp.text = "남은 시간 : " + (int)timedistance.TotalSeconds + "초";
			}
		}
	}
}
