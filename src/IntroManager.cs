/*
 * Runs the intro scene: a timed fade sequence, the terms agreement, the login choice and the data
 * load that leads to the lobby. Awake sets the screen and the static Instance, activates the Play
 * Games platform, then starts the OBB check (which starts the fade), restores sound options and
 * requests account levels. When the last fade ends, a version flag decides whether the terms panel
 * or the login panel comes next. Each login route calls user.LoginUser and, on "success",
 * GameStart, which either asks for a nickname or loads user and inventory data in a fixed sequence
 * before changing scene.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using LitJson;
                
public class IntroManager : SceneClass
{

    /// <summary>
    /// Set in Awake to the running manager; GameStart's innermost callback reaches Scenechange
    /// through it.
    /// </summary>
    public static IntroManager Instance;

    public UISprite Fadeimg;
    public UISprite Fadeimg2;
    public UISprite black;
    public GameObject Accessterms;
    public GameObject Login;
    public GameObject _NaverLogin;
    public GameObject _GoogleLogin;
    public GameObject _FacebookLogin;
    public GameObject NickName;
    public GameObject _LogoSpine;
    public ShowPopup showPopup;

    /// <summary>
    /// Set to "No" when NaverLogin starts.
    /// </summary>
    public string guest_login;
    /// <summary>
    /// Terms choice: 0 agree, 1 disagree, -1 none. ChoiceCheck sets it; Okay reads it and resets it
    /// after an agree.
    /// </summary>
    int ButtonNum = -1;
    /// <summary>
    /// Filled from a successful profile reply and passed to LoginUser.
    /// </summary>
    string naver_id;
    string age;
    string gender;
    string birthday;

    public override void Awake()
    {
        base.Awake();

        // Forces a 9:16 portrait height from the current width in integer math, e.g. a width of
        // 1080 gives 1080*16/9 = 1920, in full screen.
        Screen.SetResolution(Screen.width, Screen.width * 16 / 9, true);
        
        Instance = this;

        Partytrack.start(0, "PARTYTRACK_APP_KEY");

        // The platform requests the email and is activated so that Social.localUser and
        // Social.Active route to it; GoogleLogin and GoogleLogOut depend on this.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().RequestEmail().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        init();
        showPopup.InitPopup();
    }

    private void init()
    {
        // Runs first because it is what starts the FadeIn coroutine that drives the rest of the
        // intro.
        ObbDownLoad();
        OptionCheck();
        ServerCheck();
    }

    /// <summary>
    /// On first run each key is only written as 1 and the sound manager keeps its current state. On
    /// later runs the stored value applies, and any value other than 1 turns that sound off.
    /// </summary>
    void OptionCheck()
    {
        if (!PlayerPrefs.HasKey("BGM"))
        {
            PlayerPrefs.SetInt("BGM", 1);
        }
        else if(PlayerPrefs.GetInt("BGM").Equals(1))
        {
            soundManager.SetUseBGM(true);
        }
        else {
            soundManager.SetUseBGM(false);
        }
        if (!PlayerPrefs.HasKey("SFX"))
        {
            PlayerPrefs.SetInt("SFX", 1);
        }
        else if (PlayerPrefs.GetInt("SFX").Equals(1))
        {
            soundManager.SetUseSound(true);
        }
        else
        {
            soundManager.SetUseSound(false);
        }
    }

    void ObbDownLoad()
    {
        // Outside Android this returns before FadeIn starts, so the fade and the terms or login
        // step never begin from here.
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            return;
        }
        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {

        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
            // A download is requested only when an expansion path exists but neither the main nor
            // the patch OBB is found.
            if (mainPath == null && patchPath == null)
            {
                GooglePlayDownloader.FetchOBB();
            }
        }

        StartCoroutine(FadeIn());
    }

    IEnumerator ForDevMode()
    {
        user.ServerCheck(this);
        if (!Constants.VersionAliveFlag.Equals(0))
        {
            Accessterms.SetActive(false);
            yield break;
        }
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetInt("Accssterms_Check") == 0)
        {
            Accessterms.SetActive(true);
        }
        else
        {
            LoginOn();
        }
    }

    /// <summary>
    /// Four alpha ramps on the black overlay: reveal the first image, hold 2 s, cover it, swap to
    /// the second image, reveal it, hold, cover again. Each step changes alpha by 0.05 and waits at
    /// least 0.01 s, so going from 1 to 0 takes about 20 steps. Each loop breaks as soon as the
    /// limit is passed, before that value is written.
    /// </summary>
    IEnumerator FadeIn()   //첫화면 페이드 
    {
        Fadeimg2.gameObject.SetActive(false);
        Color col = black.color;

        while (true)
        {
            black.color = col;
            yield return new WaitForSeconds(.01f);
            col.a -= 0.05f;
            if (col.a <= 0)
            {
                break;
            }
        }
        yield return new WaitForSeconds(2);

        while (true)
        {
            black.color = col;
            yield return new WaitForSeconds(.01f);
            col.a += 0.05f;
            if (col.a >= 1)
            {
                break;
            }
        }
        yield return new WaitForSeconds(2);
        Fadeimg.gameObject.SetActive(false);
        Fadeimg2.gameObject.SetActive(true);

        while (true)
        {
            black.color = col;
            yield return new WaitForSeconds(.01f);
            col.a -= 0.05f;
            if (col.a <= 0)
            {
                break;
            }
        }
        yield return new WaitForSeconds(2);

        while (true)
        {
            black.color = col;
            yield return new WaitForSeconds(.01f);
            col.a += 0.05f;
            if (col.a >= 1)
            {
                // Once the last ramp reaches opaque, the server check runs; a VersionAliveFlag
                // other than 0 hides the terms panel and ends the intro here.
                user.ServerCheck(this);
                
                if (!Constants.VersionAliveFlag.Equals(0))
                {
                    Accessterms.SetActive(false);
                    yield break;
                }
                yield return new WaitForSeconds(1f);
                // GetInt returns 0 for a missing key, so a first launch shows the terms panel;
                // after Okay stores 1, later launches go straight to login.
                if (PlayerPrefs.GetInt("Accssterms_Check") == 0)
                {
                    Accessterms.SetActive(true);
                }
                else
                {
                    LoginOn();
                }
                break;
            }
        }
    }

    public void ServerCheck()
    {
        user.Get_User_Account_level((userexp) =>
        {
            if (userexp.Equals("success"))
            {
                user.Get_Char_Account_level((charexp) =>
                {
                    if (charexp.Equals("success"))
                    {

                    }
                });
            }
        });
    }

    /// <summary>
    /// Matches the pressed button to agree or disagree by GameObject name, shows only the matching
    /// one and records the choice; any other name resets the choice to -1.
    /// </summary>
    public void ChoiceCheck(GameObject Agrre_button, GameObject Disagrre_button, GameObject Choice_button)
    {
        if (Agrre_button.name == Choice_button.name)
        {
            ButtonNum = 0;
            Agrre_button.SetActive(true);
            Disagrre_button.SetActive(false);
            return;
        }
        else if(Disagrre_button.name == Choice_button.name)
        {
            ButtonNum = 1;
            Agrre_button.SetActive(false);
            Disagrre_button.SetActive(true);
            return;
        }
        ButtonNum = -1;
        return;
    }

    /// <summary>
    /// Shows the login panel and starts the looping BGM; also stores NaverCafe as 1.
    /// </summary>
    private void LoginOn()
    {
        PlayerPrefs.SetInt("NaverCafe", 1);
         Login.SetActive(true);
         Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_01_ingame", true);
    }

    /// <summary>
    /// Shows the logo 0.3 s in and switches its Spine animation to idle 3 s later.
    /// </summary>
    IEnumerator LogoStart()
    {
        yield return new WaitForSeconds(0.3f);
        _LogoSpine.SetActive(true);
        yield return new WaitForSeconds(3f);
        _LogoSpine.GetComponent<SkeletonAnimation>().AnimationName = "idle";
    }

    /// <summary>
    /// Agree hides the terms, opens login, stores the acceptance and resets the choice. Disagree
    /// shows a type 0 DISAGREE confirm popup, and no choice shows a type 2 prompt; both keep the
    /// stored flag at 0 and leave the choice as it was.
    /// </summary>
    public void Okay()
    {
        if (ButtonNum == 0)
        {
            Accessterms.SetActive(false);
            LoginOn();
            PlayerPrefs.SetInt("Accssterms_Check", 1);
            ButtonNum = -1;
            return;
        }
        if (ButtonNum == 1)
        {
            PopUpManager.Instance.ShowPopup(0, "DISAGREE", "동의하지 않으면\n어플을 이용할 수 없습니다.\n어플을 종료 하시겠습니까?");
            PlayerPrefs.SetInt("Accssterms_Check", 0);
            return;
        }
        if(ButtonNum == -1)
        {
            PopUpManager.Instance.ShowPopup(2, null, "선택해주세요.");
            PlayerPrefs.SetInt("Accssterms_Check", 0);
            return;
        }
    } 

    /// <summary>
    /// Dispatches on the pressed object's name.
    /// </summary>
    public void LoginButtons(GameObject obj)
    {
        if (obj.name == "Naver_Button")
        {
            NaverLogin();
        }
        else if(obj.name == "Google_Button")
        {
           StartCoroutine( GoogleLogin());
        }
        else if (obj.name == "Facebook_Button")
        {
            
        }
    }

    public void guestLogin()
    {
        Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_button_01", false);
        // The device id is the account key, with "guest" as the provider.
        user.LoginUser(this,bdFramework.deviceId, string.Empty, "guest", (ok) =>
        {
            if (ok.Equals("success"))
            {
                GameStart();
            }
        });
    }

    /// <summary>
    /// A coroutine only in form: it yields once, and the result arrives through the callback, which
    /// logs in with the local user's id only on success.
    /// </summary>
    IEnumerator GoogleLogin()
    {
        Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_button_01", false);
       Social.localUser.Authenticate((bool Success) => {
           if (Success)
           {
               user.LoginUser(this, Social.localUser.id, string.Empty, "google", (ok) =>
               {
                   if (ok.Equals("success"))
                   {
                       GameStart();
                   }
               });
           }
        });
        yield return null;
    }

    private void GoogleLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    private void NaverLogin()
    {
        Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_button_01", false);
        GLinkNaverId.sharedInstance().init("NAVER_CLIENT_ID", "NAVER_CLIENT_SECRET");
        GLinkNaverId.sharedInstance().login();
        guest_login = "No";
        PlayerPrefs.SetString("naver_login", "Yes");
    }

    public void getProfile()
    {
        // Requests the profile through GLinkNaverId; Profile parses a JSON profile reply.
        GLinkNaverId.sharedInstance().getProfile();
    }

    public void Profile(string str)
    {
        JsonData data = JsonMapper.ToObject(str);
        string message = data["message"].ToString();
        // naver_id changes only when message is "success", but LoginUser below runs either way
        // with whatever naver_id holds, which is null if it was never set.
        if (message.Equals("success"))
        {
            naver_id = data["response"]["id"].ToString();
        }
        user.LoginUser(this, naver_id, string.Empty, "naver", (ok) =>
        {
            if (ok.Equals("success"))
            {
                GameStart();
            }
        });
    }

    public void GameStart()
    {
        Login.SetActive(false);
        // A nickname that is null, shorter than 2 characters, or the text NULL or null counts as
        // unset and opens the nickname panel.
        if (ServerData.nickname == null || ServerData.nickname.Length < 2 || ServerData.nickname == "NULL" || ServerData.nickname == "null")
        {
            NickName.SetActive(true);
        }
        else
        {
            // User data and then the weapon, armor, item, character and puzzle inventories load
            // one after another, each only after the previous reports "success"; any other result
            // ends the chain with nothing shown.
            user.Get_User((ok) =>
            {
                if (ok.Equals("success"))
                {
                    user.Get_inventory_weapon((ok2) =>
                    {
                        if (ok2.Equals("success"))
                        {
                            user.Get_inventory_armor((ok3) =>
                            {
                                if (ok3.Equals("success"))
                                {
                                    user.Get_inventory_item((item) =>
                                    {
                                        if (item.Equals("success"))
                                        {
                                            user.Get_inventory_character((character) =>
                                            {
                                                if (character.Equals("success"))
                                                {
                                                    user.Get_inventory_puzzle((puzzle) =>
                                                    {
                                                        if (puzzle.Equals("success"))
                                                        {
                                                            Singleton<GameManager>.Instance.GetBoost();
                                                            Instance.Scenechange();
                                                        }
                                                    });

                                                }

                                            });
                                        }
                                    });
                                }
                            });
                        }
                    });
                }
            });
        }
    }

    public void Scenechange()
    {
        // The static LoadManager fields are set before LoadingScene loads with a black fade.
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void open_use()
    {
        // Opens the terms-of-use page in the external browser.
        Application.OpenURL("http://game-event.example/use.html");
    }

    public void open_privacy()
    {
        // Opens the privacy policy page in the external browser.
        Application.OpenURL("http://game-event.example/privacy.html");
    }
}
