/*
 * Social menu popup whose three buttons each play the click sound and store a flag of 0, 1 or 2 in
 * Constants.SocialButtonsFlag. Each then points LoadManager at the social or Market scene with
 * type 1, loads LoadingScene with a black fade and closes. The lifecycle overrides only forward to
 * Popup.
 */
using UnityEngine;

public class SocialPopup : Popup {

    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Close()
    {
        base.Close();
    }
 
 public void btnFreid()
 {
        soundManager.PlaySFX("sound_button_01");
        Constants.SocialButtonsFlag = 0;
        LoadManager.SceneName = "social";
        LoadManager.Type = 1;
        SceneManager.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
        Close();
    }

    public void btnPost()
    {
        soundManager.PlaySFX("sound_button_01");
        Constants.SocialButtonsFlag = 1;
        LoadManager.SceneName = "social";
        LoadManager.Type = 1;
        SceneManager.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
        Close();
    }

    public void btnMarket()
    {
        soundManager.PlaySFX("sound_button_01");
        Constants.SocialButtonsFlag = 2;
        LoadManager.SceneName = "Market";
        LoadManager.Type = 1;
        SceneManager.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
        Close();
    }
}
