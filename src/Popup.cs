/*
 * Base class for popups. Init gathers the shared services from GameManager and the current scene,
 * prepares the child animation and a fading black mask, and starts polling queued requests every
 * 0.01 s. Show and Close go through the scene's isOnWorking and isOffWorking flags, so only one
 * open and one close run at a time. A call made while a flag is set is queued and later retried by
 * List. PopupAnimation clears the flags when its fade finishes.
 */
using UnityEngine;
using System.Collections.Generic;


public class Popup : MonoBehaviour
{

	protected GameObject G;
	protected PopupAnimation popupAnimation;

	protected BDFramework bdFramework;
	protected GameManager gameManager;
	protected User user;
	protected SMS sms;
	protected HttpRequest httpRequest;
	protected SoundManager soundManager;

	[System.NonSerialized] public SceneClass currentScene;

	protected GameObject blackMask;
	TweenAlpha twAlphaBlackMask;
	List<Popup> popupShowList = new List<Popup>();
	List<Popup> popupCloseList = new List<Popup>();

	/// <summary>
	/// This must run before Show or Close, because they use the animation, scene and mask tween set
	/// here.
	/// </summary>
	public virtual void Init()
	{
		G = gameObject;

		if (transform.Find("Popup") != null)
		{
			popupAnimation = transform.Find("Popup").GetComponent<PopupAnimation>();
			popupAnimation.Init();
		}

		gameManager = GameManager.Instance;
		bdFramework = GameManager.Instance.bdFramework;
		user = GameManager.Instance.bdFramework.user;
		sms = GameManager.Instance.bdFramework.sms;
		httpRequest = GameManager.Instance.bdFramework.httpRequest;
		soundManager = GameManager.Instance.bdFramework.soundManager;
		currentScene = SceneManager.Instance.currentScene;

		// The mask tween is created only once; a repeated Init keeps the existing mask and tween.
		if (blackMask == null && transform.Find("BlackMask") != null)
		{
			blackMask = transform.Find("BlackMask").gameObject;
			twAlphaBlackMask = blackMask.AddComponent<TweenAlpha>();
			twAlphaBlackMask.enabled = false;
			twAlphaBlackMask.from = 0;
			// Fades the mask from clear to half opacity over 0.2 s; Close plays the same tween in
			// reverse.
			twAlphaBlackMask.to = 0.5f;
			twAlphaBlackMask.duration = .2f;
		}

		InvokeRepeating("List", 0.0f, 0.01f);
	}

	public virtual void Show()
	{
		// The flag is set below and cleared by PopupAnimation.OnFinished, so the open animation
		// must finish before another popup can open.
		if(currentScene.isOnWorking)
		{
			popupShowList.Add(this);
			return;
		}

		currentScene.isOnWorking = true;
		currentScene.ShowPopup(this);
		popupAnimation.Show();
		twAlphaBlackMask.PlayForward();
	}

	public virtual void Close()
	{
		if (currentScene.isOffWorking)
		{
			popupCloseList.Add(this);
			return;
		}

		currentScene.isOffWorking = true;
		currentScene.ClosePopup(false);
		popupAnimation.Close();
		twAlphaBlackMask.PlayReverse();
	}


	/// <summary>
	/// Runs every 0.01 s. Each loop breaks after its first entry, so at most one queued show and
	/// one queued close are retried per tick, in queue order.
	/// </summary>
	void List()
	{
		if (popupShowList.Count > 0 && !currentScene.isOnWorking)
		{
			for (int i = 0; i < popupShowList.Count; i++)
			{
				popupShowList[i].Show();
				popupShowList.RemoveAt(i);
				break;
			}
		}

		if (popupCloseList.Count > 0 && !currentScene.isOffWorking)
		{
			for (int i = 0; i < popupCloseList.Count; i++)
			{
				popupCloseList[i].Close();
				popupCloseList.RemoveAt(i);
				break;
			}
		}
	}
}
