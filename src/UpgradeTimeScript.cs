/*
 * While enabled, shows the time left on an upgrade each second by comparing a finish time stored
 * in PlayerPrefs with the local clock, and switches between the quick and done buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class UpgradeTimeScript : MonoBehaviour
{
    UILabel getUilabelComp;
    public GameObject DoneBtn;
    public GameObject QuickBtn;    
    bool Stop=true;

    void Awake()
    {
        getUilabelComp = gameObject.GetComponent<UILabel>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Unity stops this coroutine when the GameObject is deactivated, so each enable starts one
        // fresh loop.
        StartCoroutine(TimeCount());

    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator TimeCount()
    {
        while (Stop)
        {
            CreateCheckTime();
            yield return new WaitForSeconds(1.0f);
        }
    }
    public void CreateCheckTime()
    {
        string time = PlayerPrefs.GetString("UpgradeFinishTime");
        // DateTime.Parse throws if the stored text is missing or unreadable. The cast truncates,
        // so 12.7 seconds shows as 12.
        TimeSpan cc = DateTime.Parse(time) - DateTime.Now;

        if (cc.TotalSeconds < 0)
        {            
            getUilabelComp.text = "등급업이 완료 되었습니다.";
            QuickBtn.SetActive(false);
            DoneBtn.SetActive(true);
        }
        else
        {
            QuickBtn.SetActive(true);
            DoneBtn.SetActive(false);
            getUilabelComp.text = "남은 시간 : " + ((int)cc.TotalSeconds).ToString() + "초";
        }

    }
}
