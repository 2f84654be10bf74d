/*
 * Pools Spine effect GameObjects under this singleton and plays them on demand. Awake creates ten
 * inactive Effect objects and loads every asset in the Effect resources folder, indexed by TYPE
 * value. Each public play method searches the pool for an inactive object, reparents it to a
 * target, swaps in the asset for the requested TYPE and starts its animation; when none is free,
 * HoldEffect, BoomEffect and ShootEffect grow the pool through NewObject and use the newest entry.
 * One-shot plays hook the Effect's EffectComplete to the animation's Complete event, while
 * ShootEffect loops its animation and moves the object with its tpMove tween. isCheckEffect is
 * shared scratch state that each search resets before it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class EffectManager : Singleton<EffectManager> {

    Transform Manager;
    /// <summary>
    /// Only NewObject adds to childEffect, and it increments this count in step, so objectCount - 1
    /// is always the index of the newest pooled effect.
    /// </summary>
    int objectCount;    //몇개의 객체가 생성된 유무를 파악 하기위한 변수
    /// <summary>
    /// A slot counts as free when its GameObject is inactive, which is the test every search below
    /// uses.
    /// </summary>
    List<Effect> childEffect = new List<Effect>(); //이펙트 객체
    /// <summary>
    /// Indexed by (int)TYPE, so the order loaded in Awake must line up with the enum order;
    /// strSkelAniName is filled in step and shares the same indices.
    /// </summary>
    List<SkeletonDataAsset> skelEffect = new List<SkeletonDataAsset>();  //스파인 에셋을 담는 리스트
    List<string> strSkelAniName = new List<string>(); //스파인에셋 이름

    [SerializeField]
    List<System.Action<bool>> callbackEffect = new List<System.Action<bool>>();

    /// <summary>
    /// Local offsets from the target for the three firework bursts of BoomEffect, filled in Awake.
    /// </summary>
    List<Vector3> vectorPosi = new List<Vector3>();

    bool isCheckEffect = false;     // 체크를 하기 위한 변수
    bool isShoot;
    /// <summary>
    /// Damage effect chosen by ShootEffect's switch and handed to the projectile; attack types
    /// outside the switch leave the value from the previous call.
    /// </summary>
    TYPE tarketType;

    /// <summary>
    /// Values are used directly as list indices into skelEffect and strSkelAniName, so inserting or
    /// reordering members shifts every lookup.
    /// </summary>
    public enum TYPE
    {
        EF_01_BUFF_DARKGREEN,
        EF_01_BUFF_GREEN,
        EF_02_DARKGREEN,
        EF_02_HEAL,
        EF_03_ATTACK_BLOOD,
        EF_03_ATTACK_ELECTRIC,
        EF_03_ATTACK_FEAR,
        EF_03_ATTACK_FIRE,
        EF_03_ATTACK_ICE,
        EF_03_ATTACK_NORMAL,
        EF_03_ATTACK_POSION,
        EF_03_ATTACK_STUN,
        EF_04_SPLASH_BLOOD,
        EF_04_SPLASH_ELECTRIC,
        EF_04_SPLASH_FEAR,
        EF_04_SPLASH_FIRE,
        EF_04_SPLASH_ICE,
        EF_04_SPLASH_NORMAL,
        EF_04_SPLASH_POSION,
        EF_04_SPLASH_STUN,
        EF_05_HIT_BLOOD,
        EF_05_HIT_ELECTRIC,
        EF_05_HIT_FEAR,
        EF_05_HIT_FIRE,
        EF_05_HIT_ICE,
        EF_05_HIT_NORMAL,
        EF_05_HIT_POSION,
        EF_05_HIT_STUN,
        EF_05_HIT_WHITE,
        EF_06_DAMAGE_BLOOD,
        EF_06_DAMAGE_ELECTRIC,
        EF_06_DAMAGE_FEAR,
        EF_06_DAMAGE_FIRE,
        EF_06_DAMAGE_ICE,
        EF_06_DAMAGE_NORMAL,
        EF_06_DAMAGE_POSION,
        EF_06_DAMAGE_STUN,
        EF_07_SDAMAGE_BLOOD,
        EF_07_SDAMAGE_ELECTRIC,
        EF_07_SDAMAGE_FEAR,
        EF_07_SDAMAGE_FIRE,
        EF_07_SDAMAGE_ICE,
        EF_07_SDAMAGE_NORMAL,
        EF_07_SDAMAGE_POSION,
        EF_07_SDAMAGE_STUN,
        EF_08_SREADY,
        EF_09_BLOCK_B,
        EF_09_BLOCK_G,
        EF_09_BLOCK_R,
        EF_10_LVUP,
        EF_11_CLASSUP,
        EF_11_FIREWORK,
        EF_12_TOUCH,
        EF_13_SBUFF,
        EF_14_SHEAL,
        EF_15_ATTACK_01,
        EF_15_ATTACK_02,
        EF_15_ATTACK_03,
        EF_15_ATTACK_04,
        EF_16_ATTACK_01,
        EF_16_ATTACK_02,
        EF_16_ATTACK_03,
        EF_17_ATTACK_01,
        EF_17_ATTACK_02,
        EF_17_ATTACK_03,
        EF_18_ATTACK_01,
        EF_18_ATTACK_02,
        EF_18_ATTACK_03,
        EF_18_ATTACK_04,
    }

    private void Awake()
    {
        Manager = transform;    //안의 객체들을 담는 객체
        // Prewarms the pool with ten inactive effects, passing indices 0 to 9, which match
        // objectCount as it counts up.
        for (int i = 0; i < 10; i++)
        {
            NewObject(i);
        }

        Object[] Sk_List = Resources.LoadAll("Effect");
        for (int i = 0; i < Sk_List.Length; i++)
        {
            skelEffect.Add(Sk_List[i] as SkeletonDataAsset);
            string strName = skelEffect[i].name;
            // Strips the asset suffix to get the animation name, e.g. EF_12_TOUCH_SkeletonData
            // gives EF_12_TOUCH; a name without _SkeletonData makes IndexOf return -1 and
            // Substring throw.
            string strSkName = strName.Substring(0, strName.IndexOf("_SkeletonData"));
            strSkelAniName.Add(strSkName);
        }

        vectorPosi.Add(new Vector3(-100, 40, 0));
        vectorPosi.Add(new Vector3(60, 20, 0));
        vectorPosi.Add(new Vector3(-10, -80, 0));
    }
    /// <summary>
    /// With isloop true, starts the TYPE's _looping animation on a free effect at the target's
    /// origin and flags it isLoopEffect. With isloop false, stops the first flagged looping effect
    /// through InitEffect and plays the TYPE once through HoldEffect; if no effect is flagged, the
    /// false branch does nothing.
    /// </summary>
    public void LoopEndTouch(Transform TargetTran, TYPE EffectType, bool isloop = false)
    {
        if (isloop == true)
        {
            isCheckEffect = false;
            for (int i = 0; i < childEffect.Count; i++)
            {
                if (childEffect[i] == null)
                {
                    continue;
                }

                if (skelEffect[(int)EffectType] == null)
                {
                    continue;
                }

                //대기상태에 있는 이펙트의 유무를 체크한다
                if (childEffect[i].gameObject.activeSelf == false)
                {
                    childEffect[i].transform.parent = TargetTran;
                    childEffect[i].transform.localPosition = Vector3.zero;
                    childEffect[i].transform.localScale = Vector3.one;
                    childEffect[i].AniName = strSkelAniName[(int)EffectType];
                    childEffect[i].EffectIndex = i;
                    childEffect[i].isLoopEffect = true;

                    childEffect[i].skeletonAnimation.skeletonDataAsset = skelEffect[(int)EffectType];
                    childEffect[i].skeletonAnimation.Initialize(true);
                    childEffect[i].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)EffectType] + "_looping", true);
                    childEffect[i].gameObject.SetActive(true);
                    isCheckEffect = true;
                    break;
                }
            }

            if (isCheckEffect == false)
            {
                childEffect[objectCount - 1].transform.parent = TargetTran;
                childEffect[objectCount - 1].transform.localPosition = Vector3.zero;
                childEffect[objectCount - 1].transform.localScale = Vector3.one;
                childEffect[objectCount - 1].AniName = strSkelAniName[(int)EffectType];
                childEffect[objectCount - 1].EffectIndex = objectCount - 1;
                childEffect[objectCount - 1].isLoopEffect = true;

                childEffect[objectCount - 1].skeletonAnimation.skeletonDataAsset = skelEffect[(int)EffectType];
                childEffect[objectCount - 1].skeletonAnimation.Initialize(true);
                childEffect[objectCount - 1].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)EffectType] + "_looping", true);
                childEffect[objectCount - 1].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < childEffect.Count; i++)
            {
                if (childEffect[i].isLoopEffect == true)
                {
                    childEffect[i].isLoopEffect = false;
                    childEffect[i].InitEffect();
                    // The flag is cleared first so this effect is not found again as looping;
                    // HoldEffect then picks its slot through its own pool search.
                    HoldEffect(TargetTran, EffectType);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Plays EF_11_FIREWORK once at each vectorPosi offset around the target, three bursts per
    /// call. Each burst reruns the pool search, and because the previous burst's object was just
    /// activated, each burst gets a different slot, with a new one created when none is free.
    /// </summary>
    public void BoomEffect(Transform TargetTran)
    {
        for (int i = 0; i < vectorPosi.Count; i++)
        {
            isCheckEffect = false;
            for (int j = 0; j < childEffect.Count; j++)
            {
                if (childEffect[j] == null)
                {
                    continue;
                }

                if (skelEffect[(int)TYPE.EF_11_FIREWORK] == null)
                {
                    continue;
                }

                //대기상태에 있는 이펙트의 유무를 체크한다
                if (childEffect[j].gameObject.activeSelf == false)
                {
                    childEffect[j].transform.parent = TargetTran;
                    childEffect[j].transform.localPosition = vectorPosi[i];
                    childEffect[j].transform.localScale = Vector3.one;
                    childEffect[j].AniName = strSkelAniName[(int)TYPE.EF_11_FIREWORK];
                    childEffect[j].EffectIndex = j;

                    childEffect[j].skeletonAnimation.skeletonDataAsset = skelEffect[(int)TYPE.EF_11_FIREWORK];
                    childEffect[j].skeletonAnimation.Initialize(true);
                    childEffect[j].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)TYPE.EF_11_FIREWORK], false);
                    childEffect[j].skeletonAnimation.state.Complete += childEffect[j].EffectComplete;
                    childEffect[j].gameObject.SetActive(true);
                    isCheckEffect = true;
                    break;
                }
            }

            if (isCheckEffect == false)
            {
                NewObject(objectCount);
                childEffect[objectCount - 1].transform.parent = TargetTran;
                childEffect[objectCount - 1].transform.localPosition = vectorPosi[i];
                childEffect[objectCount - 1].transform.localScale = Vector3.one;
                childEffect[objectCount - 1].AniName = strSkelAniName[(int)TYPE.EF_11_FIREWORK];
                childEffect[objectCount - 1].EffectIndex = objectCount - 1;

                childEffect[objectCount - 1].skeletonAnimation.skeletonDataAsset = skelEffect[(int)TYPE.EF_11_FIREWORK];
                childEffect[objectCount - 1].skeletonAnimation.Initialize(true);
                childEffect[objectCount - 1].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)TYPE.EF_11_FIREWORK], false);
                childEffect[objectCount - 1].skeletonAnimation.state.Complete += childEffect[objectCount - 1].EffectComplete;
                childEffect[objectCount - 1].gameObject.SetActive(true);
            }
        }


    }

    /// <summary>
    /// Sets the skeleton's timeScale so HoldEffect's time argument scales playback speed, e.g. 2
    /// plays twice as fast and 0.5 half as fast.
    /// </summary>
    void EffectSpeedSet(int intdex, TYPE EffectType, float time)
    {
        childEffect[intdex].skeletonAnimation.timeScale = time;

        switch (EffectType)
        {
            case TYPE.EF_09_BLOCK_B:
            case TYPE.EF_09_BLOCK_G:
            case TYPE.EF_09_BLOCK_R:
                childEffect[intdex].skeletonAnimation.timeScale = time;
                break;
            default:
                break;
        }
    }
    // 타겟을 정하지 않는 이펙트.
    public void HoldEffect(Transform TargetTran, TYPE EffectType, System.Action<bool> callback = null, float time =1f)
    {
        // Plays the TYPE once at the target's origin in the first free slot; the first free slot
        // also gets the requested speed through EffectSpeedSet.
        isCheckEffect = false;
        for (int i = 0; i < childEffect.Count; i++)
        {
            if (childEffect[i] == null)
            {
                continue;
            }

            if (skelEffect[(int)EffectType] == null)
            {
                continue;
            }

            //대기상태에 있는 이펙트의 유무를 체크한다
            if (childEffect[i].gameObject.activeSelf == false)
            {
                EffectSpeedSet(i, EffectType, time);
                ActionEffect(i, TargetTran, EffectType);
                // The callback is stored even when null, one entry per call.
                callbackEffect.Add(callback);
                isCheckEffect = true;
                break;
            }
        }

        if (isCheckEffect == false)
        {
            NewObject(objectCount);
            ActionEffect(objectCount - 1, TargetTran, EffectType);
            callbackEffect.Add(callback);
        }
    }

    // 상대방에게 발사되는 투사체 이펙트
    public void ShootEffect(Transform StartTran, Transform TargetTran, TYPE EffectType, System.Action<bool> callback = null)
    {
        //발사체 타격이펙트
        switch (EffectType)
        {

            // Only the EF_03_ATTACK types are mapped, each to the EF_06_DAMAGE effect of the same
            // element; the result is stored on the projectile's ShootEffect field.
            case TYPE.EF_03_ATTACK_BLOOD:
                tarketType = TYPE.EF_06_DAMAGE_BLOOD;
                break;
            case TYPE.EF_03_ATTACK_ELECTRIC:
                tarketType = TYPE.EF_06_DAMAGE_ELECTRIC;
                break;
            case TYPE.EF_03_ATTACK_FEAR:
                tarketType = TYPE.EF_06_DAMAGE_FEAR;
                break;
            case TYPE.EF_03_ATTACK_FIRE:
                tarketType = TYPE.EF_06_DAMAGE_FIRE;
                break;
            case TYPE.EF_03_ATTACK_ICE:
                tarketType = TYPE.EF_06_DAMAGE_ICE;
                break;
            case TYPE.EF_03_ATTACK_POSION:
                tarketType = TYPE.EF_06_DAMAGE_POSION;
                break;
            case TYPE.EF_03_ATTACK_NORMAL:
                tarketType = TYPE.EF_06_DAMAGE_NORMAL;
                break;
            case TYPE.EF_03_ATTACK_STUN:
                tarketType = TYPE.EF_06_DAMAGE_STUN;
                break;
        }

        isCheckEffect = false;
        for (int i = 0; i < childEffect.Count; i++)
        {
            if (childEffect[i] == null)
            {
                continue;
            }

            if (skelEffect[(int)EffectType] == null)
            {
                continue;
            }

            //대기상태에 있는 이펙트의 유무를 체크한다
            if (childEffect[i].gameObject.activeSelf == false)
            {
                childEffect[i].ShootEffect = tarketType;
                childEffect[i].Position = StartTran;
                childEffect[i].Tarket = TargetTran;

                // With move true, ActionEffect parents the projectile to the target's parent and
                // loops its animation with no Complete handler, leaving motion to the tween set
                // below.
                ActionEffect(i, TargetTran, EffectType, true);

                Vector3 Point = StartTran.localPosition;
                Vector3 TargetPoint = TargetTran.localPosition;
                // Rotates the projectile about Z to face from start to target, using the local
                // positions of both transforms.
                Vector3 angle = new Vector3(0, 0, GetAngle(Point, TargetPoint));
                childEffect[i].transform.localEulerAngles = angle;

                childEffect[i].AniName = strSkelAniName[(int)EffectType];
                childEffect[i].EffectIndex = i;
                childEffect[i].tpMove.to = TargetPoint;
                childEffect[i].tpMove.from = Point;
                childEffect[i].tpMove.enabled = true;
                // ResetToBeginning before PlayForward makes a reused slot restart from the from
                // point instead of resuming an old tween.
                childEffect[i].tpMove.ResetToBeginning();
                childEffect[i].tpMove.PlayForward();

                isCheckEffect = true;
                break;
            }
        }

        if (isCheckEffect == false)
        {
            NewObject(objectCount);
            childEffect[objectCount - 1].ShootEffect = tarketType;
            childEffect[objectCount - 1].Position = StartTran;
            childEffect[objectCount - 1].Tarket = TargetTran;

            ActionEffect(objectCount - 1, TargetTran, EffectType, true);
            Vector3 Point = StartTran.localPosition;
            Vector3 TargetPoint = TargetTran.localPosition;
            Vector3 angle = new Vector3(0, 0, GetAngle(Point, TargetPoint));
            childEffect[objectCount - 1].transform.localEulerAngles = angle;
           
            childEffect[objectCount - 1].AniName = strSkelAniName[(int)EffectType];
            childEffect[objectCount - 1].EffectIndex = objectCount - 1;
            childEffect[objectCount - 1].tpMove.to = TargetPoint;
            childEffect[objectCount - 1].tpMove.from = Point;
            childEffect[objectCount - 1].tpMove.enabled = true;
            childEffect[objectCount - 1].tpMove.ResetToBeginning();
            childEffect[objectCount - 1].tpMove.PlayForward();
        }
    }
    /// <summary>
    /// Calls InitEffect on every non-null pooled effect, whether active or not.
    /// </summary>
    public void EffectReset()
    {
        for (int i = 0; i < childEffect.Count; i++)
        {
            if (childEffect[i] == null)
            {
                continue;
            }
            childEffect[i].InitEffect();
        }
    }

    /// <summary>
    /// Returns the Z rotation in degrees that turns an object facing up toward vEnd: Atan2 gives
    /// the angle from +X and subtracting 90 makes straight up 0. Example: target directly right, v
    /// = (1, 0), Atan2 gives 0, result -90; target directly above gives 90 - 90 = 0.
    /// </summary>
    public static float GetAngle(Vector3 vStart, Vector3 vEnd)
    {
        Vector3 v = vEnd - vStart;
        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg - 90;
    }

	/// <summary>
	/// Appends one inactive Effect on a fresh GameObject and increments objectCount, so callers
	/// read the new entry at objectCount - 1; the index argument is handed to Effect.Init.
	/// </summary>
	void NewObject(int index)
	{
		//이펙트를 다 사용하고 이펙트를 객체를 넣을 것이 없을 경우 새롭게 이펙트 객체를 하나 더 만들어준다
		GameObject obj = new GameObject();  //빈 객체를 만들어준다
		obj.AddComponent<Effect>();         //객체에 이펙트 스크립트를 넣어준다
		childEffect.Add(obj.GetComponent<Effect>());                     //이펙트 린트에 넣어준다
		childEffect[childEffect.Count - 1].Init(transform, index);       //만들어진 객체의 이름 설정
        // Created inactive so the pool search treats it as free until a play method activates it.
        childEffect[childEffect.Count - 1].gameObject.SetActive(false);
		objectCount++;              //생성된 객체수를 증가 시킨다.
	}
    /// <summary>
    /// Configures the pooled effect at index for the TYPE and activates it; it returns early,
    /// leaving the slot inactive, when the slot or the TYPE's asset is null.
    /// </summary>
    void ActionEffect(int index, Transform trans, TYPE EffectType, bool move = false)
    {

        if (childEffect[index] == null)
        {
            return;
        }

        if (skelEffect[(int)EffectType] == null)
        {
            return;
        }
        if (move == false)
        {
            childEffect[index].transform.parent = trans;
            childEffect[index].transform.localPosition = Vector3.zero;
            childEffect[index].transform.localScale = Vector3.one;
            childEffect[index].AniName = strSkelAniName[(int)EffectType];
            childEffect[index].EffectIndex = index;

            childEffect[index].skeletonAnimation.skeletonDataAsset = skelEffect[(int)EffectType];
            // Initialize(true) rebuilds the skeleton from the newly assigned asset, which has to
            // happen before its state is used for SetAnimation.
            childEffect[index].skeletonAnimation.Initialize(true);

            // Any name containing the digit 8 plays its _start animation instead, e.g.
            // EF_08_SREADY plays EF_08_SREADY_start; the EF_18_ATTACK names also match.
            if (strSkelAniName[(int)EffectType].IndexOf('8') != -1)
            {
                childEffect[index].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)EffectType] + "_start", false);
            }
            else
            {
                childEffect[index].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)EffectType], false);
            }
            // One-shot plays subscribe EffectComplete so the Effect is told when its animation
            // ends.
            childEffect[index].skeletonAnimation.state.Complete += childEffect[index].EffectComplete;

            childEffect[index].gameObject.SetActive(true);
        }
        else
        {
            // Moving effects become siblings of the target rather than children, so the tween
            // places them in the parent's space and the target's own movement does not carry them
            // along.
            childEffect[index].transform.parent = trans.parent;
            childEffect[index].transform.localPosition = Vector3.zero;
            childEffect[index].transform.localScale = Vector3.one;
            childEffect[index].AniName = strSkelAniName[(int)EffectType];
            childEffect[index].EffectIndex = index;

            childEffect[index].skeletonAnimation.skeletonDataAsset = skelEffect[(int)EffectType];
            childEffect[index].skeletonAnimation.Initialize(true);
            childEffect[index].skeletonAnimation.state.SetAnimation(0, strSkelAniName[(int)EffectType], true);

            childEffect[index].gameObject.SetActive(true);
        }
    }
}
