/*
 * Base behaviour for a scene's root object: Awake caches the shared GameManager services and
 * registers the object as SceneManager's current scene. It forwards app pause and resume to
 * GameManager and the sound manager, manages the popup list kept in bdFramework, and offers UTF-8
 * Base64 helpers. The fade overlay must be set up in order: SetFadeColor, then InitFade, then
 * FadeIn or FadeOut, which move fadeAlpha between 0 and 1 while the overlay panel is active.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;
using System.Text;
using UnityEngine;

public class SceneClass : DefineClass
{
    protected GameManager gameManager;
    protected BDFramework bdFramework;
    protected HttpRequest httpRequest;
    protected JSONNode resultData;
    protected SoundManager soundManager;
    protected User user;

    /// <summary>
    /// Hides the inherited transform property with a field that Awake fills in, so anything reading
    /// it before Awake gets null.
    /// </summary>
    [NonSerialized]
    new public Transform transform;

    public bool useAndroidBackButton = true;

    [NonSerialized]
    public float aspectRatio;

    [NonSerialized]
    public float activeWidth;

    [NonSerialized]
    public float activeHeight;

    protected string resultCode = string.Empty;

    [NonSerialized]
    public bool isOnWorking;

    [NonSerialized]
    public bool isOffWorking;

    [NonSerialized]
    public bool useManualFade;

    UIPanel panelFade;
    float fadeAlpha;
    Texture2D fadeTexture;
    bool isFade;

    public virtual void Awake()
    {
        gameManager = GameManager.Instance;
        bdFramework = GameManager.Instance.bdFramework;
        httpRequest = GameManager.Instance.bdFramework.httpRequest;
        soundManager = GameManager.Instance.bdFramework.soundManager;
        user = GameManager.Instance.bdFramework.user;
        SceneManager.Instance.currentScene = this;

        transform = GetComponent<Transform>();

        UIRoot uiRoot = GetComponent<UIRoot>();

        // Both casts are needed: 1920 / 1080 in integer division gives 1, while float division
        // gives about 1.78.
        aspectRatio = (float)Screen.width / (float)Screen.height;
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns; on return
    /// both working flags are also cleared.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            isOffWorking = isOnWorking = false;
            Log("OnResume");
            GameManager.Instance.OnApplicationFocus();

            if (soundManager != null)
            {
                soundManager.ResumeBGM();
            }
        }
        else
        {
            Log("OnPause");
            GameManager.Instance.OnApplicationPause();

            if (soundManager != null)
                soundManager.PauseBGM();
        }
    }

    /// <summary>
    /// Acts only while useManualFade is set, then clears it and SceneManager's isStartFade, so a
    /// second call does nothing; the fade-in starts after 0.5 seconds.
    /// </summary>
    public void ManualFade()
    {
        if (useManualFade == false) return;

        useManualFade = false;
        SceneManager.Instance.isStartFade = false;

        FadeIn(0.5f);
    }

    IEnumerator isWorkingTurnOff()
    {
        yield return new WaitForSeconds(1.2f);
        isOffWorking = isOnWorking = false;
    }

    public void ShowPopup(Popup popup)
    {
        gameManager.bdFramework.popupList.Add(popup);
    }

    /// <summary>
    /// popupList works as a stack with the top popup last, so it must not be empty; the back key
    /// calls that popup's Close and leaves the entry, otherwise the entry is removed without Close.
    /// </summary>
    public void ClosePopup(bool isBackkey = false)
    {
        int count = gameManager.bdFramework.popupList.Count - 1;

        if (isBackkey)
        {
            gameManager.bdFramework.popupList[count].Close();
        }
        else
        {
            gameManager.bdFramework.popupList.RemoveAt(count);
        }
    }

    public void AlterPopup(string message, int buttonCount, Action<string> ok_callback = null, Action<string> cancel_callback = null)
    {
        if (SceneManager.Instance.currentSceneName == "StartScene")
            return;

        if (SceneManager.Instance.currentSceneName == "LobbyScene")
        {

        }
        else if (SceneManager.Instance.currentSceneName == "GameScene")
        {

        }
    }

    /// <summary>
    /// Round-trips text through UTF-8 bytes, so "hi" becomes "aGk="; Base64Decode reverses it and
    /// throws FormatException on input that is not valid Base64.
    /// </summary>
    public string Base64Encode(string inputText)
    {
        byte[] code = System.Text.Encoding.UTF8.GetBytes(inputText);
        string outText = System.Convert.ToBase64String(code);
        return outText;
    }

    public string Base64Decode(string encodedText)
    {
        byte[] code = System.Convert.FromBase64String(encodedText);
        string outText = System.Text.Encoding.UTF8.GetString(code);
        return outText;
    }

    /// <summary>
    /// Builds the 1x1 texture that InitFade puts on the overlay image, so it must run before
    /// InitFade.
    /// </summary>
    public void SetFadeColor(Color newFadeColor)
    {
        fadeTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        fadeTexture.SetPixel(1, 1, newFadeColor);
        fadeTexture.Apply();
    }

    public void InitFade()
    {
        panelFade = new GameObject("panelFade").AddComponent<UIPanel>();
        panelFade.transform.parent = transform;
        panelFade.transform.localScale = new Vector3(1f, 1f, 1f);
        panelFade.depth = 10;
        panelFade.sortingOrder = 10000;
        panelFade.gameObject.layer = LayerMask.NameToLayer("UI");

        UITexture imgFade = new GameObject("imgFade").AddComponent<UITexture>();
        imgFade.transform.parent = panelFade.transform;
        imgFade.transform.localScale = new Vector3(1f, 1f, 1f);
        imgFade.mainTexture = fadeTexture;
        imgFade.type = UIBasicSprite.Type.Sliced;
        // The image is 20 units larger than the active area in each direction; with activeWidth
        // and activeHeight still zero it is only 20 by 20.
        imgFade.width = (int)activeWidth + 20;
        imgFade.height = (int)activeHeight + 20;

        // A collider of the same size lets the NGUI overlay catch touches over its whole area
        // while the panel is active.
        BoxCollider2D boxCollider = imgFade.gameObject.AddComponent<BoxCollider2D>();
        boxCollider.size = new Vector2(imgFade.width, imgFade.height);

        panelFade.gameObject.SetActive(false);
    }

    /// <summary>
    /// InitFade must have run, since panelFade is created there; the panel shows at once, before
    /// the delay in _FadeIn elapses.
    /// </summary>
    public void FadeIn(float fadeInDelay = 0f, float fadeInTime = 0.3f)
    {
        panelFade.gameObject.SetActive(true);
        StartCoroutine(_FadeIn(fadeInDelay, fadeInTime));
    }

    public IEnumerator _FadeIn(float fadeInDelay = 0f, float fadeInTime = 0.3f)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(fadeInDelay);

        isFade = true;
        fadeAlpha = 1f;
        while (fadeAlpha > 0f)
        {
            yield return null;
            // Each frame subtracts deltaTime / fadeInTime capped at 1: 0.3 seconds at 60 fps is
            // about 0.056 per frame, roughly 18 frames; a fadeInTime of 0 finishes in one frame.
            fadeAlpha -= Mathf.Clamp01(Time.deltaTime / fadeInTime);
        }

        fadeAlpha = 0f;
        panelFade.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();

        isFade = false;
    }

    /// <summary>
    /// Must be run with StartCoroutine; unlike FadeIn it leaves the panel active at full alpha, and
    /// it clears isFade one frame after the loop.
    /// </summary>
    public IEnumerator FadeOut(float fadeOutDelay = 0f, float fadeOutTime = 0.3f)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(fadeOutDelay);

        isFade = true;

        panelFade.gameObject.SetActive(true);

        fadeAlpha = 0f;
        while (fadeAlpha < 1f)
        {
            yield return null;
            fadeAlpha += Mathf.Clamp01(Time.deltaTime / fadeOutTime);
        }

        fadeAlpha = 1f;
        yield return new WaitForEndOfFrame();

        isFade = false;
    }
}
