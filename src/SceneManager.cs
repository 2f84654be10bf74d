/*
 * Loads Unity scenes one at a time: LoadLevel and LoadPrevLevel store the target name, parameter
 * and transition, set isWorking and start ReplaceScene, which activates the scene and clears
 * isWorking when done. Incoming scenes read levelParam or the last prevParam entry. MakeParam and
 * ParseParam convert between dictionaries and key=value&key=value strings.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class SceneManager : Singleton<SceneManager>
{
    [NonSerialized]
    public SimpleJSON.JSONNode levelParam;

    [NonSerialized]
    public SimpleJSON.JSONNode resultData;

    [NonSerialized]
    public string levelName = string.Empty;

    [NonSerialized]
    public string NlevelName = string.Empty;

    int resultCode = -1;

    bool isGoBack;
    bool isError;

    [NonSerialized]
    public bool isStartFade;

    [SerializeField]
    List<string> prevSceneList = new List<string>();

    [SerializeField]
    List<SimpleJSON.JSONNode> prevParam = new List<SimpleJSON.JSONNode>();

    [NonSerialized]
    public SceneClass currentScene;

    public string currentSceneName = string.Empty;

    string m_LoadingScreenPrefab = string.Empty;
    string m_LoadingBarPrefab = string.Empty;
    float m_LoadingScreenMinTime;
    Transition transition;

    int loadLevelTimeOut = 5000; //5 Sec

    bool isWorking = false;

    /// <summary>
    /// For {a:1, b:2} this returns "a=1&amp;b=2", in the dictionary's enumeration order; an empty
    /// dictionary gives an empty string.
    /// </summary>
    public string MakeParam(Dictionary<string, string> paramData)
    {
        string postParam = string.Empty;

        foreach (KeyValuePair<string, string> kvp in paramData)
        {
            if (postParam != string.Empty)
                postParam += "&";

            postParam += kvp.Key + "=" + kvp.Value;
        }

        return postParam;
    }

    public Dictionary<string, string> ParseParam(string param)
    {
        Dictionary<string, string> hOutput = new Dictionary<string, string>();

        // The appended "&" leaves a trailing empty piece that the length check skips, like any
        // piece without "="; "a=1=2" keeps only "1", and a repeated key keeps its last value.
        string[] oAllKeyValues = (param + "&").Split('&');

        for (int i = 0; i < oAllKeyValues.Length; i++)
        {
            string[] oKeyValue = oAllKeyValues[i].Split('=');
            if (oKeyValue.Length < 2)
                continue;
            hOutput[oKeyValue[0]] = oKeyValue[1];
        }

        return hOutput;
    }

    public void SetCurrentScene(SceneClass _currentScene, string _currentSceneName = "")
    {
        currentScene = _currentScene;
        currentSceneName = _currentSceneName;
    }

    /// <summary>
    /// Overwrites the last entry, so prevParam must not be empty.
    /// </summary>
    public void SetPrevParam(SimpleJSON.JSONNode param)
    {
        prevParam[prevParam.Count - 1] = param;
    }

    public SimpleJSON.JSONNode GetPrevParam()
    {
        SimpleJSON.JSONNode param = null;
        if(prevParam.Count > 0)
        {
            param = prevParam[prevParam.Count - 1];
        }

        return param;
    }

    public void LoadLevel(string _levelName, SimpleJSON.JSONNode param = null, Transition _transition = Transition.FadeInOutBlack)
    {
        if (_levelName == string.Empty)
        {
            Log("levelName is empty");
            return;
        }

        // While a load is running this call is a no-op; the request is dropped, not queued.
        if (isWorking) return;

        Log("LoadLevel: " + _levelName);
        levelName = _levelName;
        levelParam = param;
        transition = _transition;

        isWorking = true;
        StartCoroutine(ReplaceScene());
    }

    public void LoadPrevLevel(SimpleJSON.JSONNode param = null, Transition _transition = Transition.FadeInOutBlack)
    {
        if (isWorking) return;

        // Both lists must be non-empty; the last scene name is read but not removed.
        Log("LoadPrevLevel : " + prevSceneList[prevSceneList.Count - 1]);
        levelName = prevSceneList[prevSceneList.Count - 1];
        prevParam[prevParam.Count - 1] = param;
        transition = _transition;
            
        isGoBack = true;
        isWorking = true;
        
        StartCoroutine(ReplaceScene());
    }
    
    IEnumerator ReplaceScene()
    {
        isError = false;

        string sceneName = levelName;
        AsyncOperation asyncOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
        // With activation held back, Unity stops progress at 0.9, so the loop below ends once
        // loading is done short of activation.
        asyncOp.allowSceneActivation = false;

        while (asyncOp.progress <= 0.8)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);

        // isStartFade tells the incoming scene that a fade is expected; SceneClass.ManualFade
        // clears it.
        if (transition == Transition.FadeInOutBlack)
        {
            isStartFade = true;
        }

        // The new scene's Awake runs during activation, before currentSceneName is updated below,
        // so it still sees the previous name.
        asyncOp.allowSceneActivation = true;

        while (!asyncOp.isDone)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();
        // isWorking stays set for another frame plus 0.2 seconds, so LoadLevel calls in that span
        // are ignored.
        yield return new WaitForSeconds(0.2f);

        currentSceneName = levelName;
        isGoBack = false;

        isWorking = false;

    }

    public void SetLoadingScreen(string loadingScreenPrefab, float minTime = 0f)
    {
        m_LoadingScreenPrefab = loadingScreenPrefab;
        m_LoadingScreenMinTime = minTime;
    }

    public void SetLoadingBar(string loadingBarPrefab)
    {
        m_LoadingBarPrefab = loadingBarPrefab;
    }

    public enum Transition
    {
        FadeInOutBlack,
    }
}
