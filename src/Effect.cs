using UnityEngine;
using Spine;
using Spine.Unity;

/// <summary>
/// One pooled effect object of EffectManager. A played effect goes back to the pool (inactive,
/// under the manager) when its animation completes; a shot effect flies with tpMove and, on
/// arriving, plays its hit effect (ShootEffect) on the target.
/// </summary>
public class Effect : MonoBehaviour
{
    public string AniName;          //재생 중인 애니메이션 이름
    public int EffectIndex;         //EffectManager 리스트의 인덱스
    public bool isLoopEffect;       //반복 이펙트 유무

    public SkeletonAnimation skeletonAnimation;
    public TweenPosition tpMove;    //발사체 이동

    public EffectManager.TYPE ShootEffect;  //발사체가 도착했을 때의 타격 이펙트
    public Transform Position;      //발사 위치
    public Transform Tarket;        //발사 대상

    Transform Manager;              //대기 상태일 때의 부모

    public void Init(Transform parent, int index)
    {
        Manager = parent;
        EffectIndex = index;
        name = "Effect_" + index;
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        skeletonAnimation = gameObject.AddComponent<SkeletonAnimation>();

        tpMove = gameObject.AddComponent<TweenPosition>();
        tpMove.duration = 0.3f;
        tpMove.AddOnFinished(ShootComplete);
        tpMove.enabled = false;
    }

    // 대기 상태로 되돌린다.
    public void InitEffect()
    {
        if (skeletonAnimation.state != null)
        {
            skeletonAnimation.state.Complete -= EffectComplete;
        }
        tpMove.enabled = false;
        isLoopEffect = false;
        Position = null;
        Tarket = null;

        transform.parent = Manager;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        gameObject.SetActive(false);
    }

    public void EffectComplete(TrackEntry trackEntry)
    {
        InitEffect();
    }

    // 발사체가 대상에 도착하면 타격 이펙트를 재생한다.
    void ShootComplete()
    {
        Transform target = Tarket;
        InitEffect();

        if (target != null)
        {
            Singleton<EffectManager>.Instance.HoldEffect(target, ShootEffect);
        }
    }
}
