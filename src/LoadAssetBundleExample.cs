using UnityEngine;
using System.Collections;

// 앞서 설명한 AssetBundle을 불러들이는 코드의 예제 스크립트입니다.
public class LoadAssetBundleExample : MonoBehaviour
{
  private AssetBundle bundle;
  // 어쎗번들 URL
  private string bundleURL = "http://dev.studio.example/bridge/AssetBundles/BuildBundle";

  void Start()
  {
    StartCoroutine(LoadAssetBundle());
  }

  IEnumerator LoadAssetBundle()
  {
    // AssetBundle 다운로드 준비
    WWW www = new WWW(bundleURL);

    yield return www;
    bundle = www.assetBundle;
    
    Debug.Log("!!! : " + bundle.LoadAssetAsync<Texture>("texture/worldmap"));
    // 에셋번들에 저장된 에셋 로딩 비동기 방식
    AssetBundleRequest abr = bundle.LoadAssetAsync<Texture>("worldmap");
    
    // 비동기 처리를 위해 AssetBundleRequest를 yield함
    yield return abr;
    
    // Unload(false) afterwards frees the bundle but keeps assets already loaded from it, so this
    // texture stays on the material.
    m_worldmap.mainTexture = abr.asset as Texture;
    
    // 에셋번들 언로드
    bundle.Unload(false);
  }

  public Material m_worldmap;
}
