/*
 * Options popup that stores sound, notice and event settings in PlayerPrefs as 1 or 0 and switches
 * between two tab panels. It also offers external links, coupon, help and logout. Init seeds
 * missing keys with 1 and selects the first tab, and it must run before the coupon button because
 * it sets coinDataManager. Show then copies the stored BGM and SFX values into the paired on/off
 * toggles. The sound buttons write the preference and apply it to soundManager at once.
 */
using UnityEngine;

public class OptionPopup : Popup
{
    public enum TAPTYPE
    {
        GAME = 0,
        ECT = 1
    }
    /// <summary>
    /// Set on each Show; only BtnOk invokes it, always with true, so closing through help or logout
    /// never calls it.
    /// </summary>
    System.Action<bool> callBack_ok = null;
    CoinDataManager coinDataManager = null;
    [HideInInspector]
    public TAPTYPE eType = TAPTYPE.GAME;
    [SerializeField] GameObject[] TapObject = null;
    [SerializeField] UILabel lblGameVersion = null;
    [SerializeField] UILabel lblUerID = null;
    [SerializeField] GameObject tossView = null;
    [SerializeField] UIToggle BGMon = null;
    [SerializeField] UIToggle BGMoff = null;
    [SerializeField] UIToggle SFXon = null;
    [SerializeField] UIToggle SFXoff = null;
    static System.Action<bool> alr;

    public void Init(CoinDataManager _coinDataManager)
    {
        base.Init();
        if(!PlayerPrefs.HasKey("BGM"))
        {
            PlayerPrefs.SetInt("BGM",1);
        }
        if (!PlayerPrefs.HasKey("SFX"))
        {
            PlayerPrefs.SetInt("SFX",1);
        }
        if(!PlayerPrefs.HasKey("NOTICE"))
        {
            PlayerPrefs.SetInt("NOTICE",1);
        }
        if (!PlayerPrefs.HasKey("EVENT"))
        {
            PlayerPrefs.SetInt("EVENT", 1);
        }
        coinDataManager = _coinDataManager;
        // Forcing ECT first keeps OnClickTap_1 from returning early, since the default GAME would
        // skip setting the panels.
        eType = TAPTYPE.ECT;
        OnClickTap_1();
    }
    public void Show(System.Action<bool> btnOk = null)
    {
        callBack_ok = btnOk;
        base.Show();
        // Show always opens on the first panel but leaves eType as it was.
        TapObject[0].SetActive(true);
        TapObject[1].SetActive(false);
        // Any stored value other than 1 counts as off, so both toggles in each pair always get
        // opposite values.
        if (PlayerPrefs.GetInt("BGM").Equals(1))
        {
            BGMon.value = true;
            BGMoff.value = false;
        }
        else
        {
            BGMon.value = false;
            BGMoff.value = true;
        }
        if (PlayerPrefs.GetInt("SFX").Equals(1))
        {
            SFXon.value = true;
            SFXoff.value = false;
        }
        else
        {
            SFXon.value = false;
            SFXoff.value = true;
        }
    }

    public void BtnOk()
    {
        if (callBack_ok != null)
        {
            callBack_ok(true);
        }
        Close();
    }
    public void OnClickTap_1()
    {
        // Tapping the tab that is already active does nothing.
        if (eType.Equals(TAPTYPE.GAME))
            return;
        TapObject[0].SetActive(true);
        TapObject[1].SetActive(false);
        eType = TAPTYPE.GAME;
    }
    public void OnClickTap_2()
    {
        if (eType.Equals(TAPTYPE.ECT))
            return;
        TapObject[0].SetActive(false);
        TapObject[1].SetActive(true);
        // Both labels are rebuilt each time the second tab opens, so the user id is read from
        // GameManager at that moment.
        lblGameVersion.text = "게임버전 : "+Application.version;
        lblUerID.text = "회원번호 : "+ Singleton<GameManager>.Instance.bdFramework.user.userId;
        eType= TAPTYPE.ECT;
    }

    /// <summary>
    /// Only the preference and the sound manager change here; the toggles keep whatever state the
    /// click gave them.
    /// </summary>
    public void BtnBGMOn()
    {
        PlayerPrefs.SetInt("BGM", 1);
        soundManager.SetUseBGM(true);
    }
    public void BtnBGMOff()
    {
        PlayerPrefs.SetInt("BGM", 0);
        soundManager.SetUseBGM(false);
    }
    public void BtnSFXOn()
    {
        PlayerPrefs.SetInt("SFX", 1);
        soundManager.SetUseSound(true);
    }
    public void BtnSFXOff()
    {
        PlayerPrefs.SetInt("SFX", 0);
        soundManager.SetUseSound(false);
    }

    public void BtnNotice()
    {
        // Flips 1 to 0 and 0 to 1; any other stored value is left unchanged.
        if (PlayerPrefs.GetInt("NOTICE").Equals(1))
        {
            PlayerPrefs.SetInt("NOTICE", 0);
        }
        else if (PlayerPrefs.GetInt("NOTICE").Equals(0))
        {
            PlayerPrefs.SetInt("NOTICE", 1);
        }
    }
    public void BtnEvent()
    {
        if (PlayerPrefs.GetInt("EVENT").Equals(1))
            PlayerPrefs.SetInt("EVENT", 0);
        else if(PlayerPrefs.GetInt("EVENT").Equals(0))
            PlayerPrefs.SetInt("EVENT", 1);
    }

    public void OnClickHomePage()
    {
        GLink.sharedInstance().executeHome();
    }
    public void OnClickQuestion()
    {
        GLink.sharedInstance().executeArticlePost();
    }
    public void OnClickTos()
    {
        Application.OpenURL("http://terms.example/use.html");
    }
    public void OnClickCoupon()
    {
        coinDataManager.couponPopup.Show();
    }
    public void OnClickLogout()
    {
        bdFramework.coinDataManager.showPopup.Show("로그아웃 하시겠습니까?", (ok) =>
        {
            if (ok)
            {

                if (GLinkNaverId.sharedInstance().isLogin())
                {
                    GLinkNaverId.sharedInstance().logout();
                }
                // This removes every PlayerPrefs key, including BGM, SFX, NOTICE and EVENT, so the
                // next Init seeds them back to 1.
                PlayerPrefs.DeleteAll();
                als();
                // The target scene is stored in LoadManager.SceneName before LoadingScene is
                // loaded with a black fade.
                LoadManager.SceneName = "IntroScene";
                Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);


            }
        }, (cancel) =>
        {

        });
    }

    public void help()
    {
        // The popup closes before the help view is shown.
        Close();
        bdFramework.coinDataManager.Help();
    }

    void als()
    {
        Close();
    }
}
