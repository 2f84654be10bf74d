/*
 * Popup showing the stone-conversion message; its OK button sends the stored stone count through
 * the scene manager, shows rewards and closes, so Init must run first to set the manager.
 */
using UnityEngine;
using LitJson;
public class StoneResultPopup : Popup
{
    private NewGameSceneMgr gameSceneManager;

    [SerializeField]
    private UILabel Message;

    int StoneCount;

	public virtual void Init (NewGameSceneMgr game)
	{
		base.Init();
		gameSceneManager = game;
	}

	public virtual void Show (string message, int stonecnt)
	{
        Message.text = message;
        StoneCount = stonecnt;
		base.Show();
	}

	public override void Close ()
	{
		base.Close();
	}

	public void OnClickOkBtn()
	{
        gameSceneManager.Send_StoneCnt(StoneCount);

        gameSceneManager.RewardShowClick();
        Close();
	}
}
