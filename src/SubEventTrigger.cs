/*
 * Adds a press effect to an NGUI object: pressing shrinks it to toVec and releasing scales it
 * back. The delegates in onButtonDelegate run only when a tween finishes after a click has been
 * recorded. Start adds the tween and the event trigger, so the object needs neither component
 * beforehand.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubEventTrigger : MonoBehaviour
{
	TweenScale tweener;
	UIEventTrigger eventTrigger;
	bool isClick;

	[SerializeField]
	private Vector3 fromVec = new Vector3(1.0f, 1.0f, 1.0f);
	[SerializeField]
	private Vector3 toVec = new Vector3(0.95f, 0.95f, 0.95f);
	[SerializeField]
	private float duration = 0.05f;


	public int inspectorArg;

	public List<EventDelegate> onButtonDelegate = new List<EventDelegate>();

	void Start()
	{
		GameObject G = this.gameObject;

		//트윈 셋팅
		tweener = G.AddComponent<TweenScale>();
		tweener.enabled = false;
		tweener.AddOnFinished(new EventDelegate.Callback(TweenerFinished));
		tweener.from = fromVec;
		tweener.to = toVec;
		tweener.duration = duration;

		//이벤트트리거 셋팅
		eventTrigger = G.AddComponent<UIEventTrigger>();
		EventDelegate.Add(eventTrigger.onClick, new EventDelegate.Callback(this.EventTriggerClick));
		EventDelegate.Add(eventTrigger.onPress, new EventDelegate.Callback(tweener.PlayForward));
		EventDelegate.Add(eventTrigger.onRelease, new EventDelegate.Callback(tweener.PlayReverse));
	}

	public void EventTriggerClick()
	{
		isClick = true;
	}

	void TweenerFinished()
	{
		// The tween also finishes after a plain press, so without this check every press would run
		// the delegates as soon as the shrink ended.
		if (!isClick)	//클릭 True만 실행되게끔,,
		{
			return;
		}

		// The flag is cleared before executing, so the delegates run once per click.
		isClick = false;
		EventDelegate.Execute(onButtonDelegate);	//리스트에 들어있는거 실행
	}
}
