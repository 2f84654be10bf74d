/*
 * Runs one enemy slot in a three-character battle. After a short delay it asks the attached
 * EnemySkill for an attack. It then applies that attack's damage to the player characters held by
 * NewGameSceneMgr's battle manager and refreshes their hit tweens, hp bars and death state. It
 * also carries timed conditions that characters place on this enemy: each public condition method
 * resets its counters and starts a one-second InvokeRepeating tick, which ends itself when its
 * count runs out or the enemy's hp drops to zero. Condition icons move between a hidden holder and
 * a UIGrid while they are active. Awake must run before any condition call, and OnEnable must run
 * before getEnemyindex or StartAttack, because OnEnable sets the slot number they use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyBattleManager : MonoBehaviour 
{
	/// <summary>
	/// Conditions shown on this enemy. Apart from e_Idle, each value's ordinal equals the code this
	/// class passes as the last BattleEffect argument and the condition code EnemyConditionAtkChk
	/// takes: Hemorrhage is 0, Poison 1, Freezing 2, Burns 3, Stun 4, Fear 5 and Electric 6.
	/// </summary>
	public enum State 
    {
        e_Idle = -1 ,
        e_Hemorrhage ,
        e_Poison     ,
        e_Freezing   ,    
        e_Burns      ,   
        e_Stun       ,  
		e_Fear		 ,
		e_Electric	 ,	
		
	}

	/// <summary>
	/// Skill component on the same object, fetched in OnEnable. StartAttack asks it to pick an
	/// attack, and Stun and Fear switch its _bAttackchk flag off and back on.
	/// </summary>
	EnemySkill 		_enemyskill;

	/// <summary>
	/// Slot number parsed from this object's name in OnEnable. It is compared with
	/// Constants.EnemyPos_0..2 to find this enemy's row in c_BattleEnemy.
	/// </summary>
	public int 		OnEnemyIndex;
	/// <summary>
	/// Character row that EnemyAtkrule last picked as a target. It stays -1 until the first hit,
	/// and both attack-check methods return early while it is negative.
	/// </summary>
	public int 		DataIndex = -1;
	/// <summary>
	/// Condition that last ran a tick, or e_Idle after any condition ends. One field serves every
	/// condition, so it reflects only the most recent tick or end.
	/// </summary>
	public  State 	state = State.e_Idle;
    
	private bool 	Restart;
	
	
	/// <summary>
	/// Parent for condition icons while they are active. Awake reads its UIGrid, and CharCondiAdd
	/// moves icons under it.
	/// </summary>
	public GameObject 	_GridPan;

	/// <summary>
	/// Grid layout. It is repositioned after every icon move so the visible icons line up without
	/// gaps.
	/// </summary>
	private UIGrid 		_Grid;

	/// <summary>
	/// Holder for hidden condition icons. Awake finds each icon by child name under it, and
	/// CharCondiEnd moves icons back here.
	/// </summary>
	public GameObject _conditionReady;  
	/// <summary>
	/// Icon objects are created once in the scene and only reparented and toggled. They are never
	/// instantiated or destroyed here.
	/// </summary>
	private GameObject c_blood;  
	private GameObject c_stun;
	private GameObject c_fear;
	private GameObject c_burn;
	private GameObject c_freez;
	private GameObject c_posion;
	private GameObject c_electric;

	/// <summary>
	/// Awake overwrites this with the MonsterCasting on this object, so a value assigned in the
	/// Inspector does not survive.
	/// </summary>
	public MonsterCasting moncasting_script;

	private bool AttackOk;
	
	
	
	/* #### ==========   교전자 스킬      ==========  #### */
	public int	 	CharNum ;

	/// <summary>
	/// Bleeding stack count, from 0 to 5. It scales the damage of each tick and selects the Cnt_
	/// badge shown on the bleeding icon.
	/// </summary>
	private int HemorrhageIncrease ;
	/// <summary>
	/// Remaining bleeding ticks. Hemorrhage sets it, each damaging tick lowers it by one, and the
	/// ending tick puts it back to 5.
	/// </summary>
	private int HemorrhageCnt = 5 ;

	/// <summary>
	/// Poison stack count, from 0 to 5. It plays the same role as the bleeding stack count and uses
	/// badge type 1.
	/// </summary>
	private int PoisonIncrease ;
	/// <summary>
	/// Remaining poison ticks, set by Poison and reset to 5 when poison ends.
	/// </summary>
	private int PoisonCnt = 5;

	/// <summary>
	/// Above zero while freezing runs. Freezing and Burns both return at once while it is above
	/// zero, and the ending freeze tick resets it to 0.
	/// </summary>
	private int FreezingIncrease ;
	/// <summary>
	/// Remaining freezing ticks, set by Freezing and reset to 5 when freezing ends.
	/// </summary>
	private int FreezingCnt	= 5	;

	/// <summary>
	/// Raised by Burns and reset to 0 when burns end. Burn damage is a flat share of atk rather
	/// than a multiple of this value.
	/// </summary>
	private int BurnsIncrease ;
	/// <summary>
	/// Remaining burn ticks, set by Burns and reset to 5 when burns end.
	/// </summary>
	private int BurnsCnt = 5;

	/// <summary>
	/// Stun and Fear both return at once while this is above zero. The ending stun tick resets it
	/// to 0.
	/// </summary>
	private int StunIncrease ;
	/// <summary>
	/// Remaining stun ticks, set by Stun and reset to 5 when stun ends.
	/// </summary>
	private int StunCnt = 5	;

	/// <summary>
	/// Reset to 0 when fear ends.
	/// </summary>
	private int Fearincrease ;	
	/// <summary>
	/// Remaining fear ticks, set by Fear and reset to 5 when fear ends.
	/// </summary>
	private int FearCnt = 5	;	
	
	/* #### ==========   END      ==========  #### */

	void Awake()
	{
		// Caches the grid and the seven icons. Transform.Find returns null for a missing child, so
		// each name must exist under _conditionReady or the .gameObject access throws. All icons
		// start hidden so none shows before its condition's first tick.
		_Grid = _GridPan.GetComponent<UIGrid>() ;
		//UI
		c_blood		=	_conditionReady.transform.Find("c_blood").gameObject;
		c_stun		=	_conditionReady.transform.Find("c_stun").gameObject;
		c_fear		=	_conditionReady.transform.Find("c_fear").gameObject;
		c_burn		=	_conditionReady.transform.Find("c_burn").gameObject;
		c_freez		=	_conditionReady.transform.Find("c_freez").gameObject;
		c_posion	=	_conditionReady.transform.Find("c_posion").gameObject;
		c_electric	=	_conditionReady.transform.Find("c_electric").gameObject;

		c_blood.SetActive(false);
		c_stun.SetActive(false);
		c_fear.SetActive(false);
		c_burn.SetActive(false);
		c_freez.SetActive(false);
		c_posion.SetActive(false);
		c_electric.SetActive(false);
		
		moncasting_script = transform.GetComponent<MonsterCasting> ();
	}
	
	/// <summary>
	/// Shows the stack badge on one icon. Type 0 selects the bleeding icon and type 1 the poison
	/// icon. All five Cnt_ children are hidden first, then only the one matching Cnt is shown, so a
	/// Cnt of 0 or above 5 leaves no badge visible. For example, Cnt 3 shows only Cnt_3. The
	/// callers here pass stack counts already capped at 5.
	/// </summary>
	void CondiCnt (int type, int Cnt)
	{
		GameObject obj = null;

		if (type == 0) {
			obj = c_blood;
		} 
		else if (type  == 1) {
			obj = c_posion;
		}
		
		

		obj.transform.Find("Cnt_1").gameObject.SetActive(false);
		obj.transform.Find("Cnt_2").gameObject.SetActive(false);
		obj.transform.Find("Cnt_3").gameObject.SetActive(false);
		obj.transform.Find("Cnt_4").gameObject.SetActive(false);
		obj.transform.Find("Cnt_5").gameObject.SetActive(false);

		switch (Cnt)
		{
			case 1: obj.transform.Find("Cnt_1").gameObject.SetActive(true);
				
			break;
			
			case 2: obj.transform.Find("Cnt_2").gameObject.SetActive(true);
				
			break;
			
			case 3: obj.transform.Find("Cnt_3").gameObject.SetActive(true);
				
			break;
			
			case 4: obj.transform.Find("Cnt_4").gameObject.SetActive(true);
				
			break;
			
			case 5: obj.transform.Find("Cnt_5").gameObject.SetActive(true);
				
			break;
		}
	}

	



	/********************************************************************************/
	/* CHAR CONDITION ADD															*/
	/********************************************************************************/
	public void CharCondiAdd( State condtionType )
	{
		// Moves the icon for the given condition under the grid at local origin and shows it, then
		// re-lays the grid. Tick methods call this every second, and a repeat call only reparents
		// an icon already in place. e_Idle matches no case, so it only repositions the grid.
		switch ( condtionType )
		{
			case State.e_Hemorrhage :
				
				c_blood.transform.SetParent(_GridPan.transform);
				c_blood.transform.localPosition = Vector3.zero;
				c_blood.SetActive(true);
				
				break ;
				
			case State.e_Poison     :
								
				c_posion.transform.SetParent(_GridPan.transform);
				c_posion.transform.localPosition = Vector3.zero;
				c_posion.SetActive(true);
				
				break ;
				
			case State.e_Freezing   :
				
				c_freez.transform.SetParent(_GridPan.transform);
				c_freez.transform.localPosition = Vector3.zero;
				c_freez.SetActive(true);
				
				break ;	
				
			case State.e_Burns      :
				
				c_burn.transform.SetParent(_GridPan.transform);
				c_burn.transform.localPosition = Vector3.zero;
				c_burn.SetActive(true);
				
				break ;	
				
			case State.e_Stun       :
				
				c_stun.transform.SetParent(_GridPan.transform);
				c_stun.transform.localPosition = Vector3.zero;
				c_stun.SetActive(true);
				
				break ;
				
			case State.e_Fear       :
				
				c_fear.transform.SetParent(_GridPan.transform);
				c_fear.transform.localPosition = Vector3.zero;
				c_fear.SetActive(true);
				
				break ;
				
			case State.e_Electric    :
				
				c_electric.transform.SetParent(_GridPan.transform);
				c_electric.transform.localPosition = Vector3.zero;
				c_electric.SetActive(true);
				
				break ;		
		}

		_Grid.Reposition();
	}

	/********************************************************************************/
	/* CHAR CONDITION END															*/
	/********************************************************************************/
	public void CharCondiEnd( State condtionType )
	{
		// Reverse of CharCondiAdd. It moves the icon back under the holder and hides it, then
		// re-lays the grid so the remaining icons close the gap.
		switch ( condtionType )
		{
			case State.e_Hemorrhage :
				
				c_blood.transform.SetParent(_conditionReady.transform);
				c_blood.transform.localPosition = Vector3.zero;
				c_blood.SetActive(false);
				
				break ;
				
			case State.e_Poison     :
				
				c_posion.transform.SetParent(_conditionReady.transform);
				c_posion.transform.localPosition = Vector3.zero;
				c_posion.SetActive(false);
				
				break ;
				
			case State.e_Freezing   :
				
				c_freez.transform.SetParent(_conditionReady.transform);
				c_freez.transform.localPosition = Vector3.zero;
				c_freez.SetActive(false);
				
				break ;	
				
			case State.e_Burns      :
				
				c_burn.transform.SetParent(_conditionReady.transform);
				c_burn.transform.localPosition = Vector3.zero;
				c_burn.SetActive(false);
				
				break ;	
				
			case State.e_Stun       :
				
				c_stun.transform.SetParent(_conditionReady.transform);
				c_stun.transform.localPosition = Vector3.zero;
				c_stun.SetActive(false);
				
				break ;
				
			case State.e_Fear       :
				
				c_fear.transform.SetParent(_conditionReady.transform);
				c_fear.transform.localPosition = Vector3.zero;
				c_fear.SetActive(false);
				
				break ;
				
			case State.e_Electric    :
				
				c_electric.transform.SetParent(_conditionReady.transform);
				c_electric.transform.localPosition = Vector3.zero;
				c_electric.SetActive(false);
				
				break ;		
		}

		_Grid.Reposition();
	}



	/********************************************************************************/
	/* ENEMY BATTLE START															*/
	/********************************************************************************/
	void OnEnable()
	{
		// The slot number is every character of the name after the first two. For example, a
		// two-character prefix followed by "2" gives 2. A name shorter than two characters makes
		// Substring throw, and a non-numeric remainder makes int.Parse throw. A new attack
		// coroutine starts every time the object is enabled.
		string name = gameObject.name;
        name = name.Substring(2);
        OnEnemyIndex = int.Parse(name);
        _enemyskill = gameObject.GetComponent<EnemySkill>();
        StartCoroutine(StartAttack());

	}

	/********************************************************************************/
	/* ENEMY BATTLE END																*/
	/********************************************************************************/
	void OnDisable()
	{
		StopCoroutine (StartAttack ());
	}	


	void Start()
	{
	}

	/* #### ==========   교전자 CO  ==========  #### */
	public IEnumerator StartAttack()
	{
		// Waits 0.2 seconds when the wave counter is above 1 and 4 seconds otherwise, then makes
		// one attack request and ends. A slot number that matches none of the three positions
		// sends no request.
		if(NewGameSceneMgr.instance._Wave > 1)	
			yield return new WaitForSeconds(0.2f);
		else	
			yield return new WaitForSeconds(4.0f);            

		{
			// Each enemy position maps to its own EnemyLocation row. That row's enemy name, the
			// row and the slot number are passed to EnemyAttackSelect.
			if (OnEnemyIndex == Constants.EnemyPos_0)
				_enemyskill.EnemyAttackSelect(NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[Constants.EnemyLocation_0].name, Constants.EnemyLocation_0, OnEnemyIndex);
			else if (OnEnemyIndex == Constants.EnemyPos_1)
				_enemyskill.EnemyAttackSelect(NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[Constants.EnemyLocation_1].name, Constants.EnemyLocation_1, OnEnemyIndex);
			else if (OnEnemyIndex == Constants.EnemyPos_2)
				_enemyskill.EnemyAttackSelect(NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[Constants.EnemyLocation_2].name, Constants.EnemyLocation_2, OnEnemyIndex);	
		}
	}

	/// <summary>
	/// Reduces damage by the target's defense, removing the share def/(def+350). With def 350,
	/// Percent = 350/700*100 = 50, so damage 200 becomes (int)(200*0.5) = 100. With def 0 the
	/// damage is unchanged. The int cast drops any fraction.
	/// </summary>
	int DefdecreaseDamage(int index, float damage)
	{
		//방어 감소 몹 공격력 * (1-(방어력/(방어력+350))
		float Percent = (NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[index].def / (350f + NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[index].def)) * 100f;
		int ResultDamage = (int)(damage * ((100f - Percent) * 0.01f));

		return ResultDamage;
	}
	


	/********************************************************************************/
	/* ENEMY ATTACK(DATA CHK AND EFFECT MGR) (UNCONDITIONAL ATTACK)					*/
	/********************************************************************************/
	public void EnemyAtkrule ( int AtkType ,int enemyIndex, float AtkPower, int condichk = 0)
	{
		// Enemy Attack Monster
		if ( AtkType == 0 )
		{
			// Type 0 hits the first living character, searching up from index 0. Both sounds play
			// before the search, even when no character is alive.
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_damage", false);
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_hit", false);

			// Dead characters have hp clamped back to 0 and are skipped. The first living one
			// loses enemy atk times AtkPower, reduced by its defense. For example, atk 100,
			// AtkPower 1.5 and def 350 give 150 halved to 75. A nonzero condichk skips the damage,
			// but the hit feedback still runs.
			for (int i =0; i<3; i++)
			{
				//From the first Num Index
				//Die -> pass
				//Alive -> attack and break.(End the attack)
				if (NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp <= 0)
				{
					NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp = 0;
					continue;
				}
				else
				{	
					//조건부 공격은 주지 않는다.
					if (condichk == 0)
						NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp - DefdecreaseDamage(i, NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[enemyIndex].atk * AtkPower);
					
					// DataIndex must be set before EmenyAttackChk, which reads it to choose the
					// target's tween, hp bar and effect. The break limits this type to a single
					// target.
					DataIndex=i;
					EmenyAttackChk();
					break;
				}
			}
		}
		// Enemy Attack All Monster
		else if ( AtkType == 1 )
		{
			// Type 1 hits every living character in index order. Each one gets its own defense
			// reduction and its own EmenyAttackChk call, so DataIndex ends on the last character
			// hit.
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_damage", false);
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_all_hit", false);

			for (int i =0; i<3; i++)
			{
				//Die -> pass
				//Alive -> attack and go on to the next.
				if (NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp <= 0)
				{
					NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp = 0;
					continue;
				}
				else
				{	
					//조건부 공격은 주지 않는다.
					if (condichk == 0)
						NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp - DefdecreaseDamage(i, NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[enemyIndex].atk * AtkPower);
					
					DataIndex=i;
					EmenyAttackChk();
					continue;
				}
			}
		}  
		// Enemy Attack Min Monster
		else if ( AtkType == 2 )
		{
			// Type 2 mirrors type 0 but searches from index 2 downward, so the highest-indexed
			// living character takes the hit. AtkType values other than 0, 1 and 2 play no sound
			// and change nothing.
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_damage", false);
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_hit", false);

			for (int i =2; i > -1; i--)
			{
				//From the last Num Index
				//Die -> pass
				//Alive -> attack and break.(End the attack)
				if (NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp <= 0)
				{
					NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp = 0;
					continue;
				}
				else
				{	
					//조건부 공격은 주지 않는다.
					if (condichk == 0)
						NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp - DefdecreaseDamage(i, NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[enemyIndex].atk * AtkPower);
					
					DataIndex=i;
					EmenyAttackChk();
					break;
				}
			}
		}
	}	


	// Enemy Attack Condition Monster
	public void EnemyConditionAtkChk( int condition, int charindex)
	{		
		//출혈									
		if ( condition == 0 )
		{
			// Plays the hit and damage effects for the condition code (0 bleeding through 6
			// electric) on the given character. It then bounces that character, refreshes its hp
			// bar and records damage taken. This method reads hp but never changes it, so damage
			// must already be applied for the bar to show it. A charindex that matches no
			// CharLocation skips everything except PlayerDieChk.
			if (charindex == Constants.CharLocation_0)
			{	
				//캐릭터 공격대상이  falling  '똑' 떨어지면서 '핏방울' 발생 후 '퍽' 터지는 연출을 출혈로 인한 데미지 효과로 적용한다.
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_BLOOD);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_BLOOD);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				//캐릭터 공격대상이  falling  '똑' 떨어지면서 '핏방울' 발생 후 '퍽' 터지는 연출을 출혈로 인한 데미지 효과로 적용한다.
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_BLOOD);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_BLOOD);	

			}
			else if (charindex == Constants.CharLocation_2)
			{	
				//캐릭터 공격대상이  falling  '똑' 떨어지면서 '핏방울' 발생 후 '퍽' 터지는 연출을 출혈로 인한 데미지 효과로 적용한다.
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_BLOOD);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_BLOOD);	

			}
		}
		//중독
		else if ( condition == 1 )
		{
			if (charindex == Constants.CharLocation_0)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_POSION);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_POSION);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_POSION);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_POSION);	

			}
			else if (charindex == Constants.CharLocation_2)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_POSION);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_POSION);	

			}
		}
		//얼림
		else if ( condition == 2 )
		{
			if (charindex == Constants.CharLocation_0)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_ICE);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_ICE);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_ICE);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_ICE);	

			}
			else if (charindex == Constants.CharLocation_2)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_ICE);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_ICE);	

			}
		}
		//화상
		else if ( condition == 3 )
		{
			if (charindex == Constants.CharLocation_0)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_FIRE);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_FIRE);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_FIRE);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_FIRE);	

			}
			else if (charindex == Constants.CharLocation_2)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_FIRE);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_FIRE);	

			}
		}
		//기절
		else if ( condition == 4 )
		{
			if (charindex == Constants.CharLocation_0)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_STUN);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_STUN);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_STUN);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_STUN);	

			}
			else if (charindex == Constants.CharLocation_2)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_STUN);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_STUN);	

			}
		}
		//공포
		else if ( condition == 5 )
		{
			if (charindex == Constants.CharLocation_0)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_FEAR);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_FEAR);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_FEAR);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_FEAR);	

			}
			else if (charindex == Constants.CharLocation_2)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_FEAR);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_FEAR);	

			}
		}
		//감전
		else if ( condition == 6 )
		{
			if (charindex == Constants.CharLocation_0)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_ELECTRIC);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_ELECTRIC);	

			}
			else if (charindex == Constants.CharLocation_1)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_ELECTRIC);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_ELECTRIC);	
			}
			else if (charindex == Constants.CharLocation_2)
			{	
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_05_HIT_ELECTRIC);
				Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_06_DAMAGE_ELECTRIC);	
			}
		}

		//좌측
		if (charindex == Constants.CharLocation_0)
		{
			// The scale pops from 1.1 back to 1 over 0.6 seconds with BounceIn. The bar fill is
			// current hp divided by FirstCharAvrg, and L_AccureTaking stores FirstCharAvrg minus
			// hp. For example, 1000 minus a current hp of 750 records 250.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_0],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_0].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[charindex].hp / NewGameSceneMgr.instance.battleMgr.FirstCharAvrg;
            NewGameSceneMgr.instance.battleMgr.L_AccureTaking = NewGameSceneMgr.instance.battleMgr.FirstCharAvrg - NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[charindex].hp;
        }
        else if (charindex == Constants.CharLocation_1)
        {
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_1],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[charindex].hp / NewGameSceneMgr.instance.battleMgr.SecondCharAvrg;
            NewGameSceneMgr.instance.battleMgr.C_AccureTaking = NewGameSceneMgr.instance.battleMgr.SecondCharAvrg - NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[charindex].hp;
		}
		else if (charindex == Constants.CharLocation_2)
        {
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_2],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[charindex].hp / NewGameSceneMgr.instance.battleMgr.ThirdCharAvrg;
            NewGameSceneMgr.instance.battleMgr.R_AccureTaking = NewGameSceneMgr.instance.battleMgr.ThirdCharAvrg - NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[charindex].hp;
		}
		
		PlayerDieChk();
	}

	/********************************************************************************/
	/* ENEMY ATTACK(ENEMY DATA CHK AND EFFECT MGR) (UNCONDITIONAL ATTACK)			*/
	/********************************************************************************/
	public void EnemyAllAttackChk()
	{
		// Refreshes the bounce tween and hp bar for the character in DataIndex, then runs death
		// handling. Unlike EmenyAttackChk, it does not check whether the character is still
		// active, fires no attack effect and leaves the damage-taken totals alone.
		if ( DataIndex < 0 )
		{
			return ;
		}
		
		//Char - left
		if (DataIndex == Constants.CharLocation_0)	
		{
			//New Hightlight Animation.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_0],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
            NewGameSceneMgr.instance._Character[Constants.CharPos_0].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp / NewGameSceneMgr.instance.battleMgr.FirstCharAvrg;
		}
		//Char - center
		if (DataIndex == Constants.CharLocation_1)
		{
			//New Hightlight Animation.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_1],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
            NewGameSceneMgr.instance._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp / NewGameSceneMgr.instance.battleMgr.SecondCharAvrg;
		}
		//Char - right
		if (DataIndex == Constants.CharLocation_2)
		{
			//New Hightlight Animation.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_2],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp / NewGameSceneMgr.instance.battleMgr.ThirdCharAvrg;
		}

		PlayerDieChk();
	}

	/// <summary>
	/// Checks all three characters. For each one at 0 hp or below, it stops that lane's notes, sets
	/// its Die flag, clears its Down flag, hides the character and hides any active notes in that
	/// lane. It runs after every hit, so characters already dead go through the same steps again.
	/// </summary>
	void PlayerDieChk()
	{
		for (int i=0 ; i<3; i++)
		{
			if (NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[i].hp <= 0)
			{
				//left
				if (i == Constants.CharLocation_0 )
				{
					NewGameSceneMgr.instance.LeftNoteStop();
					NewGameSceneMgr.instance.L_Die					= true;
					NewGameSceneMgr.instance.b_LeftDown         	= false;

					NewGameSceneMgr.instance._Character[Constants.CharPos_0].SetActive(false);
					
					for (int j=0 ; j<NewGameSceneMgr.instance.left_Note_location.Length; j++)
					{
						// Null entries in the lane's note array are skipped, and only notes still
						// active are switched off.
						if ( NewGameSceneMgr.instance.left_Note_location[j] != null &&
							 NewGameSceneMgr.instance.left_Note_location[j].activeSelf)
						{
							NewGameSceneMgr.instance.left_Note_location[j].SetActive(false);
						}
					}
				}
				//Char - center
				else if (i == Constants.CharLocation_1)
				{	
					NewGameSceneMgr.instance.CenterNoteStop();
					NewGameSceneMgr.instance.C_Die					= true;
					NewGameSceneMgr.instance.b_CenterDown        	= false;
				
					NewGameSceneMgr.instance._Character[Constants.CharPos_1].SetActive(false);
					
					for (int j=0 ; j<NewGameSceneMgr.instance.center_Note_location.Length; j++)
					{
						if ( NewGameSceneMgr.instance.center_Note_location[j] != null &&
							 NewGameSceneMgr.instance.center_Note_location[j].activeSelf)
						{
							NewGameSceneMgr.instance.center_Note_location[j].SetActive(false);
						}
					}
				}
				//Char - right
				else if (i == Constants.CharLocation_2)
				{
					NewGameSceneMgr.instance.RightNoteStop();
					NewGameSceneMgr.instance.R_Die					= true;
					NewGameSceneMgr.instance.b_RightDown         	= false;
				
					NewGameSceneMgr.instance._Character[Constants.CharPos_2].SetActive(false);
					
					for (int j=0 ; j<NewGameSceneMgr.instance.right_Note_location.Length; j++)
					{
						if (NewGameSceneMgr.instance.right_Note_location[j] != null &&
							NewGameSceneMgr.instance.right_Note_location[j].activeSelf)
						{
							NewGameSceneMgr.instance.right_Note_location[j].SetActive(false);
						}
					}
				}
			}
		}
	}

    /********************************************************************************/
	/* ENEMY ATTACK(ENEMY DATA CHK AND EFFECT MGR) (NORMAL ATTACK)					*/
	/********************************************************************************/


	public void EmenyAttackChk()
	{
		// Hit feedback for the character in DataIndex, skipped when that character's object is
		// already inactive. It plays a bounce tween, refreshes the hp bar, fires a normal-attack
		// effect from this enemy to the character and records damage taken for that side.
		// PlayerDieChk runs last, so a hit that brings hp to zero removes the character right
		// away.
		if ( DataIndex < 0 )
		{
			return ;
		}

		//Char - left
		if ( DataIndex == Constants.CharLocation_0 && NewGameSceneMgr.instance._Character[Constants.CharPos_0].activeSelf)	
		{
			//New Hightlight Animation.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_0],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_0].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp / NewGameSceneMgr.instance.battleMgr.FirstCharAvrg;
			Singleton<EffectManager>.Instance.ShootEffect(this.gameObject.GetComponent<Transform>(), 
														  NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<Transform>() , 
														  EffectManager.TYPE.EF_03_ATTACK_NORMAL);
            NewGameSceneMgr.instance.battleMgr.L_AccureTaking = NewGameSceneMgr.instance.battleMgr.FirstCharAvrg - NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp;
		}

		//Char - center
		if ( DataIndex == Constants.CharLocation_1 && NewGameSceneMgr.instance._Character[Constants.CharPos_1].activeSelf)
		{
			//New Hightlight Animation.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_1],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp / NewGameSceneMgr.instance.battleMgr.SecondCharAvrg;
			Singleton<EffectManager>.Instance.ShootEffect(this.gameObject.GetComponent<Transform>(), 
														  NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<Transform>() , 
														  EffectManager.TYPE.EF_03_ATTACK_NORMAL);
            NewGameSceneMgr.instance.battleMgr.C_AccureTaking = NewGameSceneMgr.instance.battleMgr.SecondCharAvrg - NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp;
		}

		//Char - right
		if (DataIndex == Constants.CharLocation_2 && NewGameSceneMgr.instance._Character[Constants.CharPos_2].activeSelf)
		{
			//New Hightlight Animation.
			TweenScale tweenS = TweenScale.Begin(NewGameSceneMgr.instance._Character[Constants.CharPos_2],0.6f, new Vector3(1,1,1));
			tweenS.from = new Vector3(1.1f, 1.1f, 1.1f);
			tweenS.to   = new Vector3(1.0f, 1.0f, 1.0f);
			tweenS.duration = 0.6f;
            tweenS.delay    = 0;
			tweenS.method = UITweener.Method.BounceIn;
			NewGameSceneMgr.instance._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 
                NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp / NewGameSceneMgr.instance.battleMgr.ThirdCharAvrg;
			Singleton<EffectManager>.Instance.ShootEffect(this.gameObject.GetComponent<Transform>(), 
														  NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<Transform>() , 
														  EffectManager.TYPE.EF_03_ATTACK_NORMAL);
            NewGameSceneMgr.instance.battleMgr.R_AccureTaking = NewGameSceneMgr.instance.battleMgr.ThirdCharAvrg - NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[DataIndex].hp;
		}
		PlayerDieChk();

	}
	
	

	

	/********************************************************************************/
	/* GET CURRENT ENEMY INDEX														*/
	/********************************************************************************/
	int getEnemyindex()
	{
		// Maps the slot number to row 0, 1 or 2 of c_BattleEnemy, or -1 when it matches no
		// position. Tick methods test for -1 before indexing with it, and the || short-circuit
		// keeps that index from being used.
		int idx = -1;

		if (OnEnemyIndex == Constants.EnemyPos_0 ) 
		{
			idx = 0;
		} 
		else if (OnEnemyIndex == Constants.EnemyPos_1)
		{
			idx = 1;
		}
		else if (OnEnemyIndex == Constants.EnemyPos_2)
		{
			idx = 2;
		}
		return idx;
	}

	/********************************************************************************/
	/* CONDITIONAL ENEMY ATTACK SKILL												*/
	/********************************************************************************/


	/********************************************************************************/
	/* #### ==========   교전자 출혈      ==========  #### */                        /*
	/********************************************************************************/
	public void	Hemorrhage ( int CharIndex, int hemorrcnt  )
	{
		// A new bleeding cancels the running tick before starting a fresh one-second timer, so
		// only one timer exists. The tick count restarts at hemorrcnt while the stack count grows
		// by one, up to 5. For example, a third application with hemorrcnt 5 gives 3 stacks and
		// five more damaging ticks.
		CancelInvoke("HemorrhageInvoke");

		// CharNum is shared by every condition. The latest application of any condition decides
		// whose atk later ticks read.
		CharNum = CharIndex;
        HemorrhageCnt = hemorrcnt;
		HemorrhageIncrease++;
		if (HemorrhageIncrease > 5)	HemorrhageIncrease = 5;
		CondiCnt( 0, HemorrhageIncrease);
		InvokeRepeating("HemorrhageInvoke", 1.0f, 1.0f);
	}

	/// <summary>
	/// Runs once a second. If the ticks are used up, the slot is unknown or the enemy is dead, it
	/// stops the timer, resets the count to 5 and the stacks to 0, and hides the icon. Otherwise it
	/// spends one tick and removes the CharNum character's atk times the stack percentage from the
	/// enemy's hp. For example, atk 200 with 3 stacks removes 6. With a count of 5, the ticks at
	/// seconds 1 to 5 deal damage and the tick at second 6 ends the effect.
	/// </summary>
	void HemorrhageInvoke()
	{
		if ( (HemorrhageCnt <= 0) || 
			 (getEnemyindex() < 0) || 
             (NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp <= 0) )	
		{
			CancelInvoke("HemorrhageInvoke");
			HemorrhageCnt		= 5;
			HemorrhageIncrease	= 0;
			
			state = State.e_Idle;
			CharCondiEnd(State.e_Hemorrhage);
			return ;
		}
		
		state = State.e_Hemorrhage;
		CharCondiAdd(state);

		HemorrhageCnt-- ;

		float a = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp ;
		float b = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[CharNum].atk * ( 0.01f * HemorrhageIncrease );
		NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp = a - b ;
		
		NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,0);
		
	}
	
	/********************************************************************************/
	/* #### ==========   교전자 중독       ==========  #### */                        /*
	/********************************************************************************/
	public void	Poison ( int CharIndex, int poisonCnt )
	{
		// Same flow as Hemorrhage for poison: restart the single timer, reset the tick count, add
		// a stack capped at 5 and show badge type 1.
		CancelInvoke("PoisonInvoke");
		
		CharNum = CharIndex;
        PoisonCnt = poisonCnt;
		PoisonIncrease++;
		if (PoisonIncrease > 5)	PoisonIncrease = 5;
		CondiCnt( 1, PoisonIncrease);
		
		InvokeRepeating("PoisonInvoke", 1.0f, 1.0f);
	}
	/// <summary>
	/// Same timing and ending as the bleeding tick, with effect code 1. Damage is atk times 1% per
	/// stack. For example, atk 150 with 5 stacks removes 7.5 per tick before hp is stored back.
	/// </summary>
	void PoisonInvoke()
	{
		if ( (PoisonCnt <= 0) || 
			 (getEnemyindex() < 0) || 
             (NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp <= 0) )	
		{
			CancelInvoke("PoisonInvoke");
            PoisonCnt = 5;
			PoisonIncrease = 0;
			
			state = State.e_Idle;
			CharCondiEnd(State.e_Poison);
			return ;
		}

		state = State.e_Poison;
		CharCondiAdd(state);
		
		PoisonCnt-- ;
		
		float a = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp ;
		float b = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[CharNum].atk * ( 0.01f * PoisonIncrease );
		NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp = a - b ;

		NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,1);


	}
	
	/********************************************************************************/
	/* #### ==========   교전자 얼림       ==========  #### */                        /*
	/********************************************************************************/
	public void	Freezing ( int CharIndex, int freezingCnt  )
	{
		// Freezing cannot be reapplied while it runs. The first call raises the counter to 1, and
		// later calls return until the ending tick resets it. Effect code 2 plays once here, not
		// on each tick.
		if (FreezingIncrease > 0)	return;
		   
		CancelInvoke("FreezingInvoke");
		
        CharNum = CharIndex;
        FreezingCnt = freezingCnt;
		FreezingIncrease++;
		
		InvokeRepeating("FreezingInvoke", 1.0f, 1.0f);
		
		NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,2);
    }

	/// <summary>
	/// The freezing tick deals no damage. It keeps the icon shown and counts down, and it logs the
	/// slot index every second.
	/// </summary>
	void FreezingInvoke()
	{
        Debug.Log("getEnemyindex() = " + getEnemyindex());
		if ( (FreezingCnt <= 0) || 
			 (getEnemyindex() < 0) || 
             (NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp <= 0) )	
		{
			CancelInvoke("FreezingInvoke");
            FreezingCnt   	   = 5;
			FreezingIncrease   = 0;
			
			state = State.e_Idle;
			CharCondiEnd(State.e_Freezing);
			return ;
		}
			
		state = State.e_Freezing;
		CharCondiAdd(state);
		
		FreezingCnt-- ;

	}
	/********************************************************************************/
	/* #### ==========   교전자 화상       ==========  #### */                        /*
	/********************************************************************************/
	public void	Burns ( int CharIndex , int burnsCnt  )
	{
		// Returns while freezing is active. Otherwise it restarts the burn timer with burnsCnt
		// ticks.
		if (FreezingIncrease > 0)	return;
		    
		CancelInvoke("BurnsInvoke");
		
        CharNum = CharIndex;
        BurnsCnt = burnsCnt;
		BurnsIncrease++;
		
		InvokeRepeating("BurnsInvoke", 1.0f, 1.0f);
	}

	/// <summary>
	/// Burn damage does not stack: each tick removes a flat 10% of the CharNum character's atk, so
	/// atk 200 removes 20. Effect code 3 plays on each damaging tick.
	/// </summary>
	void BurnsInvoke()
	{
		if ( (BurnsCnt <= 0) || 
			 (getEnemyindex() < 0) || 
             (NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp <= 0) )	
		{
			CancelInvoke("BurnsInvoke");
            BurnsCnt    = 5;
			BurnsIncrease        = 0;
			
			state = State.e_Idle;
			CharCondiEnd(State.e_Burns);
			return ;
		}
		
		state = State.e_Burns;
		CharCondiAdd(state);
		
		BurnsCnt-- ;
		
		float a = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp ;
		float b = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[CharNum].atk * 0.1f;
		NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp = a - b ;

		NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,3);

	}
	
	/********************************************************************************/
	/* #### ==========   교전자 기절       ==========  #### */                        /*
	/********************************************************************************/
	public void	Stun ( int CharIndex , int stunCnt )
	{
		// Stun blocks this enemy's attacks by clearing _bAttackchk on EnemySkill until the ending
		// tick sets it true again. Effect code 4 plays once here. The stun ticks deal no damage.
		if (StunIncrease > 0)	return;
		
		CancelInvoke("StunInvoke");
		
        CharNum = CharIndex;
        StunCnt = stunCnt;

        _enemyskill._bAttackchk = false;
        
		InvokeRepeating("StunInvoke", 1.0f, 1.0f);  
        
        NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,4);
	}

	/// <summary>
	/// Counts stun ticks down. The ending tick restores _bAttackchk, including when it ends because
	/// the enemy died or the slot is unknown.
	/// </summary>
	void StunInvoke()
	{
		if ( (StunCnt <= 0) || 
			 (getEnemyindex() < 0) || 
             (NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp <= 0) )	
		{
			CancelInvoke("StunInvoke");
            StunCnt         	= 5;
			StunIncrease        = 0;
            _enemyskill._bAttackchk = true;
					
			state = State.e_Idle;
			CharCondiEnd(State.e_Stun);
			return ;
		}
		
		state = State.e_Stun;
		CharCondiAdd(state);
		
		StunCnt-- ;

	}
	
	/* #### ==========   END      ==========  #### */


	/********************************************************************************/
	/* #### ==========   교전자 공포       ==========  #### */                        /*
	/********************************************************************************/
	public void	Fear ( int CharIndex , int fearCnt )
	{
		// Fear follows Stun: it clears _bAttackchk, runs its own timer and count, and plays effect
		// code 5 once. It returns early on the same StunIncrease check as Stun.
		if (StunIncrease > 0)	return;
		
		CancelInvoke("FearInvoke");
		
        CharNum = CharIndex;
        FearCnt = fearCnt;

        _enemyskill._bAttackchk = false;
        
		InvokeRepeating("FearInvoke", 1.0f, 1.0f);  
        
        NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,5);
	}

	/// <summary>
	/// Counts fear ticks down. The ending tick resets the counters, sets _bAttackchk back to true
	/// and hides the fear icon.
	/// </summary>
	void FearInvoke()
	{
		if ( (FearCnt <= 0) || 
			 (getEnemyindex() < 0) ||  
            (NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[getEnemyindex()].hp <= 0) )	
		{
			CancelInvoke("FearInvoke");
            FearCnt            = 5;
			Fearincrease       = 0;
            _enemyskill._bAttackchk = true;
					
			state = State.e_Idle;
			CharCondiEnd(State.e_Fear);
			return ;
		}
		
		state = State.e_Fear;
		CharCondiAdd(state);
		
		FearCnt--;

	}
	/********************************************************************************/
	/* #### ==========   교전자 감전       ==========  #### */                        /*
	/********************************************************************************/
	public void	ElectricShock ( int CharIndex , int fearCnt  )
	{
		
		// Shows the electric icon and plays effect code 6 once. No timer or counter starts and no
		// damage is dealt, so nothing in this method hides the icon again.
		state = State.e_Electric;
		CharCondiAdd(state);

		NewGameSceneMgr.instance.battleMgr.BattleEffect( getEnemyindex(),0,false,6);
		
	}
	/* #### ==========   END      ==========  #### */

}
