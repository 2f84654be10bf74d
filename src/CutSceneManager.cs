/*
 * Plays one-shot Spine cutscene animations on a single hidden skeleton object built at startup.
 * Awake creates that child object with a SkeletonAnimation, puts it on layer 5 (Unity's built-in
 * UI layer) and keeps it inactive. CutSceneCharSetting fills the shared GameManager cutscene table
 * with skeleton assets loaded from Resources. CutScenePlay looks up an asset by a name built from
 * the TYPE value, shows the object and plays its "animation" track. CutSceneComplete hides the
 * object again once that track finishes.
 */
using System.Collections.Generic;
using UnityEngine;

using Spine.Unity;
using Spine;

public class CutSceneManager : MonoBehaviour
{
    /// <summary>
    /// Created in Awake, so it is null until Awake has run.
    /// </summary>
    private SkeletonAnimation goSkeletonAni;
    /// <summary>
    /// Each name is CH_, a three-digit number, a letter and a direction letter; CutScenePlay turns
    /// the name into a table key.
    /// </summary>
    public enum TYPE
    {
        CH_001_D_L , 
        CH_001_D_N , 
        CH_001_D_R , 
        CH_001_D_U , 
        CH_002_S_L , 
        CH_002_S_N , 
        CH_002_S_R , 
        CH_002_S_U , 
        CH_003_A_R , 
        CH_003_A_U , 
        CH_004_A_L , 
        CH_004_A_U , 
        CH_005_D_L , 
        CH_005_D_U , 
        CH_006_S_R , 
        CH_006_S_U , 
        CH_007_A_L , 
        CH_007_A_U , 
        CH_008_A_L , 
        CH_008_A_U , 
        CH_009_A_L , 
        CH_009_A_N , 
        CH_009_A_R , 
        CH_009_A_U , 
        CH_010_D_L , 
        CH_010_D_N , 
        CH_010_D_R , 
        CH_010_D_U , 
        CH_011_D_R , 
        CH_011_D_U , 
        CH_012_A_L , 
        CH_012_A_N , 
        CH_012_A_R , 
        CH_012_A_U , 
        CH_013_A_R , 
        CH_013_A_U , 
        CH_014_S_L , 
        CH_014_S_R , 
        CH_014_S_U , 
        CH_015_A_L , 
        CH_015_A_R , 
        CH_015_A_U , 
        CH_016_D_L , 
        CH_016_D_R , 
        CH_016_D_U , 
        CH_017_A_L , 
        CH_017_A_N , 
        CH_017_A_R , 
        CH_017_A_U , 
        CH_018_A_L , 
        CH_018_A_N , 
        CH_018_A_U , 
        CH_018_A_R , 
        CH_019_S_L , 
        CH_019_S_R , 
        CH_019_S_U , 
        CH_020_S_L , 
        CH_020_S_N , 
        CH_020_S_R , 
        CH_020_S_U , 
    }
    private List<string> skelCutSceneAniName = new List<string>();

    private void Awake()
    {
        GameObject goCharacter;

        goCharacter = new GameObject();
        goCharacter.layer = 5;
        // The SkeletonAnimation has no data asset yet; CutScenePlay assigns one and initializes it
        // before playing.
        goSkeletonAni = goCharacter.AddComponent<SkeletonAnimation>();
        goSkeletonAni.gameObject.SetActive(false);
        goSkeletonAni.transform.parent = transform;
        goSkeletonAni.transform.localPosition = Vector3.zero;
        goSkeletonAni.transform.localScale = Vector3.one;
        MeshRenderer goMesh = goSkeletonAni.gameObject.GetComponent<MeshRenderer>();
        // Sorting order 150 draws the skeleton above renderers with a lower order in the same
        // sorting layer.
        goMesh.sortingOrder = 150;


    }

    /// <summary>
    /// 컷신에 등장하는 실제 캐릭터 설정
    /// </summary>
    public void CutSceneCharSetting(string party1, string party2, string party3)
    {
        // Once the shared table holds any entry, the method returns at once, so later calls never
        // reload or replace assets.
        if (Singleton<GameManager>.Instance.skelCutScene.Count > 0)
        {
            return;
        }


        if (ServerData.party1 != null && !ServerData.party1.Equals(string.Empty))
        {
            // Resources.Load looks for "cutscene/<name>_SkeletonData"; if nothing is found or it
            // is not a SkeletonDataAsset, the stored value is null.
            Singleton<GameManager>.Instance.skelCutScene.Add(party1, Resources.Load("cutscene/" + party1 + "_SkeletonData") as SkeletonDataAsset);
        }

        if (ServerData.party2 != null && !ServerData.party2.Equals(string.Empty))
        {
            Singleton<GameManager>.Instance.skelCutScene.Add(party2, Resources.Load("cutscene/" + party2 + "_SkeletonData") as SkeletonDataAsset);
        }

        if (ServerData.party3 != null && !ServerData.party3.Equals(string.Empty))
        {
            Singleton<GameManager>.Instance.skelCutScene.Add(party3, Resources.Load("cutscene/" + party3 + "_SkeletonData") as SkeletonDataAsset);
        }
    }

    /// <summary>
    /// 컷신 중에 애니메이션 playOneShot로 플레이 함
    /// </summary>
    public void CutScenePlay(CutSceneManager.TYPE type)
    {
        // The object is activated before its renderer is changed and before the skeleton is
        // rebuilt.
        goSkeletonAni.gameObject.SetActive(true);

        MeshRenderer goMesh = goSkeletonAni.gameObject.GetComponent<MeshRenderer>();
        goMesh.sortingOrder = 150;
        
        // For example, CH_003_A_R becomes character_003_A_R, which must match a key stored by
        // CutSceneCharSetting.
        string skelName = type.ToString().Replace("CH", "character");
        Debug.Log("skelName : " + skelName);
        // Skeleton Data의 Anemation Name 바꿔줌
        if (Singleton<GameManager>.Instance.skelCutScene.ContainsKey(skelName))
        {
            goSkeletonAni.skeletonDataAsset = Singleton<GameManager>.Instance.skelCutScene[skelName];
            // Initialize(true) rebuilds the skeleton from the newly assigned asset, so its
            // animation state exists before SetAnimation.
            goSkeletonAni.Initialize(true);

            // Plays "animation" once (loop false) on track 0; CutSceneComplete matches this same
            // name.
            goSkeletonAni.state.SetAnimation(0, "animation", false);
            goSkeletonAni.state.Complete += CutSceneComplete;
        }
        else
        {
            // With no matching key, the object stays active and nothing is played.
            Debug.Log("skelName3 : " + skelName);
        }
    }

    /// <summary>
    /// 컷신에서 플레이되는 애니매이션 "animation" 이어야 참조됨
    /// </summary>
    private void CutSceneComplete(TrackEntry trackEntry)
    {
        // Only the "animation" track hides the skeleton; a completion from any other animation
        // leaves it visible.
        if(trackEntry.animation.Name.Equals("animation")) {
            goSkeletonAni.gameObject.SetActive(false);
        }
    }
}
