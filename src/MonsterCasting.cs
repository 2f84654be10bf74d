/*
 * Shows a casting bar that fills from 0 to 1 over a given time, then hides it shortly after it
 * fills or when the object is disabled.
 */
using UnityEngine;
using System.Collections;

public class MonsterCasting : MonoBehaviour {

	public UIProgressBar progressBar;
	public GameObject g_Castingbar;

	void Awake()
	{
		g_Castingbar = this.transform.Find("CastingBar").gameObject;
		g_Castingbar.SetActive (false);

		progressBar = this.transform.Find("CastingBar").Find("casting_top").GetComponent<UIProgressBar>();
	}

	void OnEnable()
	{
		
	}
	void OnDisable()
	{
		g_Castingbar.SetActive (false);
	}
	
	public void StartCasting(float casting_time)
	{
		g_Castingbar.SetActive (true);
		progressBar.value = 0f;
		StartCoroutine(progress(casting_time));
	}

	IEnumerator progress(float time)
	{
		
		yield return null;
		float rate;
		// For example, with time 2 and 0.02-second frames, each step adds 0.01, so about 100
		// frames fill the bar.
		rate = 1f / time;
		progressBar.value += (Time.deltaTime * rate);
		
		if (progressBar.value >= 1)
		{
			yield return new WaitForSeconds(0.1f);
			g_Castingbar.SetActive (false);
			progressBar.value = 0f;
		} else {
			// Starts a fresh run that repeats this step next frame.
			StartCoroutine(progress(time));
		}
	}
}
