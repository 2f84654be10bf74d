/*
 * Detail popup that PvpScene initialises and list items show; Init, Show and Close only defer to
 * Popup.
 */
using UnityEngine;

public class PvpUserPopup : Popup
{
    [SerializeField] private UILabel[] Infos;
    [SerializeField] private GameObject[] CharacterObj;
    [SerializeField] private UISprite[] BigCharacters;
    [SerializeField] private UISprite[] SubCharacters_1;
    [SerializeField] private UISprite[] SubCharacters_2;
    #region Open/Close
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
    #endregion

    public void SetUserData()
    {

    }
    /// <summary>
    /// Wired to the OK button, it closes the popup.
    /// </summary>
    public void OnClikcOkBtn()
    {
        Close();
    }
}
