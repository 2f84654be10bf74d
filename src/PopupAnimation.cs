/*
 * Plays a popup's open and close animations. Show scales the panel from 0 to 1 and fades it in
 * over 0.1 s, while Close only fades it out. When the fade finishes in either direction,
 * OnFinished clears the scene's busy flags and, after a close, hides the popup.
 */
using UnityEngine;

public class PopupAnimation : MonoBehaviour {

	private GameObject G;
	private Popup popup;
	private UISprite spPopup;
	private TweenScale twScale;
	private TweenAlpha twAlpha;


	private bool isClose;

	public void Init()
	{
		G = gameObject;
		popup = transform.parent.GetComponent<Popup>();
		spPopup = GetComponent<UISprite>();

		// Old tweens are destroyed first so that calling Init again does not stack extra tweens on
		// the object.
		if(twScale != null)
		{
			Destroy(twScale);
		}
		twScale = G.AddComponent<TweenScale>();
		twScale.enabled = false;
		twScale.from = new Vector3(0, 0, 0);
		twScale.to = new Vector3(1, 1, 1);
		twScale.duration = .1f;


		if (twAlpha != null)
		{
			Destroy(twAlpha);
		}
		twAlpha = G.AddComponent<TweenAlpha>();
		twAlpha.enabled = false;
		twAlpha.from = 0;
		twAlpha.to = 1;
		twAlpha.duration = .1f;

		// Only the alpha tween reports completion; the scale tween runs alongside it with the same
		// duration.
		twAlpha.AddOnFinished(new EventDelegate.Callback(OnFinished));
	}

	public void Show()
	{
		isClose = false;
		twScale.ResetToBeginning();
		twAlpha.ResetToBeginning();
		// Alpha is set to 0 to match the tween's start value before it plays.
		spPopup.alpha = 0;
		popup.gameObject.SetActive(true);
		G.SetActive(true);
		twScale.PlayForward();
		twAlpha.PlayForward();
	}

	public void Close()
	{
		isClose = true;
		// Only the fade runs in reverse, so the scale stays at 1.
		twAlpha.PlayReverse();
	}

	public void OnFinished()
	{
		// Both flags are cleared whichever direction ended, so a finished close also frees a show
		// that is waiting.
		if (popup.currentScene != null)
		{
			if (popup.currentScene.isOffWorking)
			{
				popup.currentScene.isOffWorking = false;
			}
			if (popup.currentScene.isOnWorking)
			{
				popup.currentScene.isOnWorking = false;
			}
		}

		if (isClose)
		{
			popup.gameObject.SetActive(false);
			G.SetActive(false);
		}
	}
}
