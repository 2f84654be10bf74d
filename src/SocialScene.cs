/*
 * Controls the social scene. Awake sets up the friend, post and popup systems, then shows the one
 * panel in goList chosen by Constants.SocialButtonsFlag, and loads the post list when that panel
 * is goList[1]. Escape closes an open popup if any exists, and otherwise returns to the lobby
 * through LoadingScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialScene : SceneClass 
{
    public enum VIEW
    {
        FRIEND,
        POST,
        SHOP
    }

    public FriendSystem friendSystem;
    public PostSystem postSystem;
    public ShowPopup showPopup;
    [SerializeField]
    private List<GameObject> goList = new List<GameObject>();

    public override void Awake()
    {
        base.Awake();

        friendSystem.Init(this);
        postSystem.Init();
        showPopup.InitPopup();
        viewOn();
    }

    /// <summary>
    /// Hides every panel before showing one, so only the chosen panel stays active.
    /// Constants.SocialButtonsFlag must be a valid index into goList.
    /// </summary>
    public void viewOn()
    {
        for (int i = 0; i < goList.Count; i++)
        {
            goList[i].SetActive(false);
        }

        goList[Constants.SocialButtonsFlag].SetActive(true);

        if (goList[1].activeSelf)
        {
            postSystem.BasicSetting();
        }

    }

    public void GotoLoby()
    {
        // GotoLoby and the Escape path in Update run the same three scene-loading steps; only
        // GotoLoby plays a button sound.
        Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameManager.bdFramework.popupList.Count > 0)
            {
                ClosePopup(true);
            }
            else
            {
                LoadManager.SceneName = "LobbyScene";
                LoadManager.Type = 1;
                Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
            }
        }
    }
}
