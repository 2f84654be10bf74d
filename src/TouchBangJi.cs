/*
 * After a 0.1 s wait, turns off mouse and touch input on the assigned UI camera for 0.2 s, then
 * turns both back on. The coroutine has to be started with StartCoroutine.
 */
using UnityEngine;
using System.Collections;


public class TouchBangJi : MonoBehaviour
{
	public UICamera _uicam;


	IEnumerator TouchControl()
	{
		yield return new WaitForSeconds(0.1f);
		_uicam.useMouse = false;
		_uicam.useTouch = false;
		yield return new WaitForSeconds(0.2f);
		_uicam.useMouse = true;
		_uicam.useTouch = true;
	}

	void Update()
	{
	}
}
