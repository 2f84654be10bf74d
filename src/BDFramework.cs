/*
 * Builds and holds the app's runtime context on one persistent object. Init starts the _Init
 * coroutine, which records platform facts, creates helper components as children of this
 * transform, and asks a BDCommon child for OS version, phone number, language and screen size. It
 * then sets isInit and invokes the caller's callback once. LoadSound and LoadTexture first look in
 * the persistent data folder, trying several file extensions in order, and fall back to Resources
 * when nothing is found. Static settings and helpers come from DefineClass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;


public class BDFramework : DefineClass {

    /// <summary>
    /// Holds the callback passed to Init until _Init finishes. It is cleared right after the call,
    /// so it fires at most once.
    /// </summary>
    private Action<bool> m_Callback;
    [NonSerializedAttribute]
    public int deviceScreenWidth;
    [NonSerializedAttribute]
    public int deviceScreenHeight;
    [NonSerializedAttribute]
    public HttpRequest httpRequest;
    [NonSerializedAttribute]
    public SoundManager soundManager;
    [NonSerializedAttribute]
    public CoinDataManager coinDataManager;
    [NonSerializedAttribute]
    public EffectManager effectManager;
    [NonSerializedAttribute]
    public User user;
    [NonSerializedAttribute]
    public SMS sms;

    /// <summary>
    /// Set only at the very end of _Init. Once it is true, Init returns at once without restarting
    /// setup.
    /// </summary>
    [NonSerializedAttribute]
    public bool isInit = false;
    [NonSerializedAttribute]
    public string osVersion = string.Empty;
    [NonSerializedAttribute]
    public string osPhoneNum = string.Empty;
    [NonSerializedAttribute]
    public string osType = string.Empty;
    [NonSerializedAttribute]
    public string market = string.Empty;
    [NonSerializedAttribute]
    public string bundleVersion = string.Empty;
    [NonSerializedAttribute]
    public string deviceId = string.Empty;
    [NonSerializedAttribute]
    public string lang = string.Empty;
    [NonSerializedAttribute]
    public string resVersion = "1";
    [NonSerializedAttribute]
    public List<Popup> popupList = new List<Popup>();

    /// <summary>
    /// _Init has no yield before its final yield break, so StartCoroutine runs the whole setup in
    /// one go. The callback therefore receives true before Init returns.
    /// </summary>
    public void Init(Action<bool> callback = null) {
        if (isInit) {
            return;
        }
        m_Callback = callback;
        StartCoroutine(_Init());
    }

    IEnumerator _Init () {
        Transform myTransform = transform;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        osType = "Android";
        market = "google";
        deviceId = SystemInfo.deviceUniqueIdentifier;
        osVersion = "Unknown";
        bundleVersion = BUNDLE_VERSION.ToString();
        deviceScreenWidth = Screen.width;
        deviceScreenHeight = Screen.height;
        LoadUserSetting();

        // Each helper name gets a random 0–9999 suffix. Parenting it under this transform keeps it
        // in this object's hierarchy. Encryption is turned on unless the static debugMode flag is
        // set.
        httpRequest = new GameObject("HttpRequest" + UnityEngine.Random.Range(0, 10000)).AddComponent<HttpRequest>();
        httpRequest.SetEncrypt(!debugMode);
        httpRequest.transform.parent = myTransform;

        effectManager = new GameObject("EffectManager" + UnityEngine.Random.Range(0, 10000)).AddComponent<EffectManager>();
        effectManager.transform.parent = myTransform;

        soundManager = new GameObject("SoundManager" + UnityEngine.Random.Range(0, 10000)).AddComponent<SoundManager>();
        soundManager.Init();
        soundManager.transform.parent = myTransform;

        user = new GameObject("User").AddComponent<User>();
        user.Init(this);
        user.transform.parent = myTransform;

        BDCommon bdCommon = new GameObject("BDCommon").AddComponent<BDCommon>();
        bdCommon.transform.parent = myTransform;

        // CoinDataManager is not added as a plain component. It comes from instantiating the
        // "UI/GameInfo" prefab at the origin and is then looked up and initialised.
        GameObject coinDataManagerObj = Instantiate (Resources.Load ("UI/GameInfo") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        coinDataManagerObj.name = "CoinDataManager" + UnityEngine.Random.Range (0, 10000);
        coinDataManagerObj.transform.parent = myTransform;
        coinDataManager = coinDataManagerObj.GetComponent<CoinDataManager> ();
        coinDataManager.Init ();

        // Each log line below shows whatever the field holds at that moment. If the delegate has
        // not run yet, the log shows the earlier value, such as "Unknown" for osVersion.
        bdCommon.GetOSVersion(delegate(bool success)
            {
            if (success)
            {
                osVersion = bdCommon.result;
            } else
            {
                osVersion ="Unknown";
            }
        });
        Log ("GetOSVersion...OK! " + osVersion);

        bdCommon.GetPhoneNumber(delegate(bool success)
            {
            if (success)
            {
                osPhoneNum = bdCommon.result;
            } else
            {
                osPhoneNum ="Unknown";
            }
        });
        Log ("GetPhoneNumber...OK! " + osPhoneNum);

        // Unlike the two calls above, a failure here leaves lang unchanged, which is an empty
        // string on first setup.
        bdCommon.GetLanguageCode(delegate(bool success)
            {
            if (success)
            {
                lang = bdCommon.result;
            }
        });
        Log ("GetLanguageCode...OK! " + lang);

        // This local is captured by the delegate. It is parsed only if it is non-empty by the time
        // the check below runs.
        String deviceScreenSize = string.Empty;
        bdCommon.GetDeviceScreenSize(delegate(bool success)
            {
            if (success) {
                deviceScreenSize = bdCommon.result;
            }
        });
        if (deviceScreenSize != string.Empty) {
            // The result is expected as "width,height": for example "1080,1920" gives 1080 and
            // 1920. With fewer than two parts, the Screen.width and Screen.height values stay. A
            // non-numeric part makes int.Parse throw.
            string[] tempResult = deviceScreenSize.Split(new char[] {
                ','
            });
            if (tempResult.Length >= 2) {
                deviceScreenWidth = int.Parse (tempResult [0]);
                deviceScreenHeight = int.Parse (tempResult [1]);
            }
        }
        Log ("GetDeviceScreenSize...OK! " + deviceScreenWidth + "x" + deviceScreenHeight);

        isInit = true;
        if (m_Callback != null) {
            m_Callback(true);
            m_Callback = null;
        }
        yield break;
    }

    public void LoadUserSetting () {



    }

    IEnumerator LoadUserSettingFromWeb () {
        yield break;
    }

    public void SaveUserSetting () {

    }

	public void SaveUserSettingToWeb () {

	}

    public AudioClip LoadSound (string soundName) {
        AudioClip targetClip = null;

        String path = Application.persistentDataPath + "/";

        string loadFilename = string.Empty;
        if (System.IO.File.Exists(path + soundName + ".wav")) {
            loadFilename = path + soundName + ".wav";
        } else if (System.IO.File.Exists(path + soundName + ".mp3")) {
            loadFilename = path + soundName + ".mp3";
        } else if (System.IO.File.Exists(path + soundName + ".ogg")) {
            loadFilename = path + soundName + ".ogg";
        } else if (System.IO.File.Exists(path + soundName)) {
            loadFilename = path + soundName;
        }

        if (loadFilename != string.Empty) {
            WWW www = new WWW ("file://" + loadFilename);
            while (!www.isDone) {
            }
            targetClip = www.GetAudioClip (false);
        } else {
            targetClip = Resources.Load ("Sound/" + soundName, typeof(AudioClip)) as AudioClip;
        }

        return targetClip;
    }

    /// <summary>
    /// Extension order is .png, .jpg, .tga, .gif, then the bare name. The Resources fallback uses
    /// the name as given, with no folder prefix.
    /// </summary>
    public Texture2D LoadTexture (string textureName) {
        Texture2D targetClip = null;

        String path = Application.persistentDataPath + "/";

        string loadFilename = string.Empty;
        if (System.IO.File.Exists(path + textureName + ".png")) {
            loadFilename = path + textureName + ".png";
        } else if (System.IO.File.Exists(path + textureName + ".jpg")) {
            loadFilename = path + textureName + ".jpg";
        } else if (System.IO.File.Exists(path + textureName + ".tga")) {
            loadFilename = path + textureName + ".tga";
        } else if (System.IO.File.Exists(path + textureName + ".gif")) {
            loadFilename = path + textureName + ".gif";
        } else if (System.IO.File.Exists(path + textureName)) {
            loadFilename = path + textureName;
        }

        if (loadFilename != string.Empty) {
            var dataAsBytes = System.IO.File.ReadAllBytes (loadFilename);
            // The 2x2 size is only a starting point. LoadImage replaces the size and pixels with
            // the decoded file.
            targetClip = new Texture2D (2, 2, TextureFormat.RGB24, false);
            targetClip.LoadImage (dataAsBytes);
        } else {
            targetClip = Resources.Load (textureName, typeof(Texture2D)) as Texture2D;
        }

        return targetClip;
    }
}
