/*
 * Runs the loading scene: it hides the coin UI, shows one of three random images, and loads the
 * scene named by the static SceneName in the background. Activation is held back until user data
 * and boosts are refreshed and the coin UI is set for the destination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadManager : SceneClass
{
    AsyncOperation async_operation;
    //로드씬에 사용될 타입을 정합니다. 0은 기본 1은 몬스터 대결용 2는 보스 도전용입니다.
    public static int Type = 0;
    /// <summary>
    /// Set before this scene loads; StartLoad reads it both as the target scene and to choose the
    /// coin UI setup.
    /// </summary>
    public static string SceneName = string.Empty;
    public UISprite img;

    public override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        bdFramework.coinDataManager.OffObject();
        // The integer RandomRange excludes its upper bound, so the sprite name is 0, 1 or 2.
        img.spriteName = UnityEngine.Random.RandomRange(0, 3).ToString();
        System.GC.Collect();
        StartCoroutine(StartLoad(SceneName));
    }

    public IEnumerator StartLoad(string strSceneName)
    {
        bdFramework.coinDataManager.UserData();
        yield return new WaitForSeconds(0.3f);  //서버 딜레이 때문에 잠시 대기 1초는 못기다림
        async_operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(strSceneName);
        async_operation.allowSceneActivation = false;
        // With allowSceneActivation false, Unity stops progress at 0.9, so this waits until
        // loading passes 0.8 rather than waiting for 1.
        while (async_operation.progress <= 0.8)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);  //서버 딜레이 때문에 잠시 대기 1초는 못기다림
        Singleton<GameManager>.Instance.GetBoost();
        // Listed scenes show the coin object with false and turn boosts off, LobbyScene shows it
        // with true and refreshes boosts, and any other scene leaves the coin UI as Start left it.
        if (SceneName.Equals("Altar") || SceneName.Equals("Blacksmith") || SceneName.Equals("Character") || SceneName.Equals("InApp") || SceneName.Equals("Inventory") || SceneName.Equals("Market") || SceneName.Equals("pvpScene") || SceneName.Equals("social") || SceneName.Equals("worldboss"))
        {
            bdFramework.coinDataManager.OnObject(false);
            bdFramework.coinDataManager.BoostOff();
        }
        else if (SceneName.Equals("LobbyScene"))
        {
            bdFramework.coinDataManager.OnObject(true);
            bdFramework.coinDataManager.BoostRefresh();
        }

        async_operation.allowSceneActivation = true;
        yield break;
    }


}
