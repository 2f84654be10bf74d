using System;
using UnityEngine;

/// <summary>
/// Root script of the persistent top bar prefab (UI/GameInfo): gold, dia, level and nickname, the
/// experience and gold boost timers that GameManager keeps, the option, social and dia shop
/// buttons, and the popups and help panel that live in the bar. The popups are kept on the scene
/// that is current, since the bar outlives every scene.
/// </summary>
public class CoinDataManager : MonoBehaviour
{
    [SerializeField] GameObject goTopBar;       //상단 바
    [SerializeField] UILabel lbGold;
    [SerializeField] UILabel lbDia;
    [SerializeField] UILabel lbLevel;
    [SerializeField] UILabel lbNickName;

    [SerializeField] GameObject goExpBoost;     //경험치 부스트
    [SerializeField] UILabel lbExpBoostTime;
    [SerializeField] GameObject goGoldBoost;    //골드 부스트
    [SerializeField] UILabel lbGoldBoostTime;

    public GameObject help;
    public ShowPopup showPopup;
    public CouponPopup couponPopup;
    public ShopGetPopup shopGetPopup;
    [SerializeField] OptionPopup optionPopup;
    public DiaShopPopup diaShopPopup;
    [SerializeField] SocialPopup socialPopup;

    //로테이션 캐릭터 팩 (캐릭터 코드, 다이아 가격)
    public string RotationCharacCode;
    public int RotationCost;

    bool isBoostView;
    SceneClass currentScene;

    public void Init()
    {
        showPopup.InitPopup();
        optionPopup.Init(this);
        couponPopup.Init(this);
        shopGetPopup.InitPopup(this);
        diaShopPopup.Init();
        socialPopup.Init();

        help.SetActive(false);
        OffObject();
        UIRefresh();
    }

    void Update()
    {
        // 씬이 바뀌면 팝업들이 현재 씬에서 열리고 닫히도록 한다.
        SceneClass scene = Singleton<SceneManager>.Instance.currentScene;
        if (scene != currentScene)
        {
            currentScene = scene;
            Popup[] popups = { showPopup, optionPopup, couponPopup, shopGetPopup, diaShopPopup, socialPopup };
            for (int i = 0; i < popups.Length; i++)
            {
                popups[i].currentScene = scene;
            }
        }
    }

    // 서버에서 유저 정보를 다시 받아 상단 바를 갱신한다.
    public void UserData()
    {
        GameManager.Instance.bdFramework.user.Get_User((result) =>
        {
            UIRefresh();
        });
    }

    public void UIRefresh()
    {
        lbGold.text = Constants.GetThousandCommaText(ServerData.gold);
        lbDia.text = Constants.GetThousandCommaText(ServerData.dia);
        lbLevel.text = "LEVEL. [81BEF7]" + ServerData.user_lv.ToString();
        lbNickName.text = ServerData.nickname;
    }

    // 상단 바를 보인다. 부스트는 _isBoost(로비)일 때만 보인다.
    public void OnObject(bool _isBoost)
    {
        isBoostView = _isBoost;
        goTopBar.SetActive(true);
        UIRefresh();
    }

    public void OffObject()
    {
        goTopBar.SetActive(false);
    }

    public void BoostOff()
    {
        isBoostView = false;
        goExpBoost.SetActive(false);
        goGoldBoost.SetActive(false);
    }

    public void BoostRefresh()
    {
        goExpBoost.SetActive(isBoostView && GameManager.Instance.user_isExBoost);
        goGoldBoost.SetActive(isBoostView && GameManager.Instance.user_isGoldBoost);
        ExpBoostUpdate();
        GoldBoostUpdate();
    }

    public void ExpBoostUpdate()
    {
        lbExpBoostTime.text = RemainTime(GameManager.Instance.MaxExTimer - GameManager.Instance.ExTimer);
    }

    public void GoldBoostUpdate()
    {
        lbGoldBoostTime.text = RemainTime(GameManager.Instance.MaxGoldTimer - GameManager.Instance.GoldTimer);
    }

    // 남은 초를 "시:분:초"로 표기
    string RemainTime(int seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(Math.Max(seconds, 0));
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    // 도움말은 첫 페이지부터 보인다.
    public void Help()
    {
        Help _help = help.GetComponent<Help>();
        GameObject[] pages = { _help.help_1, _help.help_2, _help.help_3, _help.help_4, _help.help_5,
            _help.help_6, _help.help_7, _help.help_8, _help.help_9 };
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == 0);
        }
        help.SetActive(true);
    }

    public void BtnOption()
    {
        GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_button_01");
        optionPopup.Show();
    }

    public void BtnSocial()
    {
        GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_button_01");
        socialPopup.Show();
    }

    public void BtnDiaShop()
    {
        GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_button_01");
        diaShopPopup.Show();
    }
}
