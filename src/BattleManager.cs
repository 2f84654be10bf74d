/*
 * Runs combat for up to three heroes against up to three enemies. It copies stats from the
 * character and enemy managers into per-battle records, turns normal attacks, skills and ex skills
 * into damage, heals and buffs, and drives the matching bars, labels, tweens, sounds and effects.
 * Init must run first, since setup, combat and display code reach the scene through the manager it
 * stores. Hero actions store their amount and acting slot with SetFinalDamage. Attack, heal and
 * buff methods then read that shared state, and DefdecreaseDamage overwrites the amount with each
 * post-defense figure. Hits and skills fill a fever gauge that arms UseFever.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As a component it does nothing on its own: Awake is empty, so the records stay null and
/// _gameSceneMgr stays unset until something calls Init. The three-slot layout holds throughout.
/// Heroes are addressed by Constants.CharLocation/CharPos pairs and enemies by
/// EnemyLocation/EnemyPos pairs, where the Location value picks the record in this class and the
/// Pos value picks the scene object or manager entry.
/// </summary>
public class BattleManager : MonoBehaviour {

    /// <summary>
    /// Holds the live per-battle copy of each hero, indexed by the CharLocation values. Combat
    /// changes land here (hp, atk, def and the other buffed stats, FeverGauge) rather than in
    /// characterMgr.c_Character, which keeps the value used as the heal cap. The HP buff is the
    /// exception: it raises c_Character hp instead. Entries are null until InitCharacter allocates
    /// all three.
    /// </summary>
    public BattleCharacter[] c_BattleCharacter = new BattleCharacter[3];

    //캐릭터 정보 호출용
    public class BattleCharacter {
        /// <summary>
        /// Every field starts at the C# default (0, 0f or null) except the attack-type fields set
        /// to -1 below, and InitCharacter fills only slots that have a party member. An empty slot
        /// therefore has hp 0, which makes shortCharAttack return at once, and atk 0, which makes
        /// any amount built from it 0.
        /// </summary>
        public string name;

        public string code;
        /// <summary>
        /// InitCharacter compares this with "power", "agility" and "intellect" to choose which base
        /// stat becomes atk. The test is exact, case-sensitive string equality, so any other
        /// spelling leaves atk at 0.
        /// </summary>
        public string MainStat;

        /// <summary>
        /// Base of every damage and heal amount in this class. Normal steps multiply it by
        /// NomalAtk1..3, UseSkill multiplies it by SkillPower_0 or SkillPower_1, and UseFever by
        /// Ex_SkillPower. The attack buffs overwrite it from str, dex or intel, so what counts is
        /// its value at the moment of an action.
        /// </summary>
        public float atk;
        /// <summary>
        /// The attack buffs rebuild atk from one of these, so these copies must keep the unbuffed
        /// values; nothing in this class changes them after InitCharacter.
        /// </summary>
        public int str;
        public int dex;
        public int intel;
        public float evade;
        public float cri;
        /// <summary>
        /// Current battle HP of the hero. In this class only the heal methods change it: they add
        /// the stored amount and cap the result at characterMgr.c_Character hp. shortCharAttack
        /// refuses to act at 0 or below.
        /// </summary>
        public float hp;
        public float def;
        public float hat;
        public float accuracy;

        /// <summary>
        /// UseFever passes the ex skill's name to skillMgr.ExSkillSelect, and Ex_SkillPower scales
        /// atk for the amount stored just before that call.
        /// </summary>
        public string Ex_Skill;
        public float Ex_SkillPower;

        /// <summary>
        /// UseSkill passes these skill names to skillMgr.SkillSelect with 0 or 1 as the slot
        /// argument; SkillPower_0 and SkillPower_1 are the matching atk multipliers.
        /// </summary>
        public string Skill_0;
        public string Skill_1;
        public float SkillPower_0;
        public float SkillPower_1;

        /// <summary>
        /// InitCharacter copies these per-skill tables (debuff, recovery, buff, reuse time,
        /// eventuality gauge) from c_Character at the ServerData party position. No method in this
        /// class reads them back; they travel on the record for code that reads c_BattleCharacter.
        /// </summary>
        public int damagedebuff_0;
        public int damagedebuff_1;
        public int damagedebuff_ex;
        public float damagedebuffvalue_0;
        public float damagedebuffvalue_1;
        public float damagedebuffvalue_ex;
        public float recovery_0;
        public float recovery_1;
        public float recovery_ex;
        public int damage_type_0;
        public int damage_type_1;
        public int damage_type_ex;
        public int recovery_type_0;
        public int recovery_type_1;
        public int recovery_type_ex;
        public float reuse_time_0;
        public float reuse_time_1;
        public float reuse_time_ex;
        public int eventuality_gauge_0;
        public int eventuality_gauge_1;
        public int eventuality_gauge_ex;
        public int debuff_0;
        public int debuff_1;
        public int debuff_ex;
        public float debuff_percentage_0;
        public float debuff_percentage_1;
        public float debuff_percentage_ex;
        public float debuff_time_0;
        public float debuff_time_1;
        public float debuff_time_ex;
        public int buff1_0;
        public int buff1_1;
        public int buff1_ex;
        public float buff1_value_0;
        public float buff1_value_1;
        public float buff1_value_ex;
        public int buff2_0;
        public int buff2_1;
        public int buff2_ex;
        public float buff2_value_0;
        public float buff2_value_1;
        public float buff2_value_ex;
        public int buff3_0;
        public int buff3_1;
        public int buff3_ex;
        public float buff3_value_0;
        public float buff3_value_1;
        public float buff3_value_ex;
        public float buff_percentage_0;
        public float buff_percentage_1;
        public float buff_percentage_ex;
        public int buff_type_0;
        public int buff_type_1;
        public int buff_type_ex;
        public float buff_time_0;
        public float buff_time_1;
        public float buff_time_ex;

        /// <summary>
        /// Multipliers on atk for combo steps 1, 2 and 3 in shortCharAttack. Example: atk 120 and
        /// NomalAtk2 1.5 give 180, before the weapon roll in SetFinalDamage and before the enemy's
        /// defense.
        /// </summary>
        public float NomalAtk1;
        public float NomalAtk2;
        public float NomalAtk3;
        /// <summary>
        /// Shape of each combo step as BattleStart reads it: 0 strikes the first living enemy from
        /// index 0, 1 strikes every living enemy, and 2 strikes the first living enemy from index 2
        /// downward. The -1 default is none of these, so a step whose type stays -1 applies no
        /// damage, plays no sound and shows nothing.
        /// </summary>
        public int NomalAtk1Type = -1;
        public int NomalAtk2Type = -1;
        public int NomalAtk3Type = -1;

        /// <summary>
        /// Filled from c_Character's NomalAtkType and Add_Condition values. The damage code passes
        /// only the step number to _AddConditionDmg, which returns 0, so these fields change no
        /// amount computed in this class.
        /// </summary>
        public int NomalAtkType1_1 = -1;
        public int NomalAtkType1_2 = -1;
        public float Add_Condition1_1;
        public float Add_Condition1_2;
        public int NomalAtkType2_1 = -1;
        public int NomalAtkType2_2 = -1;
        public float Add_Condition2_1;
        public float Add_Condition2_2;
        public int NomalAtkType3_1 = -1;
        public int NomalAtkType3_2 = -1;
        public float Add_Condition3_1;
        public float Add_Condition3_2;

        /// <summary>
        /// Gauge points added per use. A normal step adds its value on a hit in shortCharAttack,
        /// and a skill adds its value in UseSkill after SkillSelect. Example: NomalAtk1_FeverGauge
        /// 20 means five landed step-1 hits take the gauge from 0 to 100 and arm the ex skill.
        /// </summary>
        public int Skill0_FeverGauge;
        public int Skill1_FeverGauge;
        public int NomalAtk1_FeverGauge;
        public int NomalAtk2_FeverGauge;
        public int NomalAtk3_FeverGauge;
        /// <summary>
        /// Running gauge in points, zeroed when the record is built and after UseFever;
        /// AllCharExGuageAdd also feeds it. Nothing caps it, so it can pass 100 while the bar shows
        /// FeverGauge / 100.
        /// </summary>
        public float FeverGauge;

    }

    /// <summary>
    /// Enemy records indexed by EnemyLocation. The damage loops walk raw indices 0..2 and treat hp
    /// &lt;= 0 as dead, so a slot that EnemySetting did not fill keeps hp 0 from InitEnemy and is
    /// skipped by every attack.
    /// </summary>
    public BattleEnemy[] c_BattleEnemy = new BattleEnemy[3];

    /// <summary>
    /// Per-battle copy of one enemy from enemyMgr.c_enemy. During combat this class reads only hp,
    /// Def and dodge; the pattern, condition and block fields are copied so they travel with the
    /// record for other readers.
    /// </summary>
    public class BattleEnemy {

        public string name;

        public int atk;
        /// <summary>
        /// Each hit lowers it with no floor, so it can go negative. The next attack loop that
        /// reaches a dead slot sets it to exactly 0, and EnemyDieCheck hides the enemy once it is
        /// &lt;= 0.
        /// </summary>
        public float hp;
        /// <summary>
        /// Sole input to DefdecreaseDamage, which keeps 350 / (350 + Def) of the damage: Def 0
        /// keeps all of it, Def 350 half, Def 1050 a quarter.
        /// </summary>
        public int Def;
        /// <summary>
        /// Compared with the hero's accuracy in shortCharAttack. An attack lands while dodge minus
        /// accuracy stays below 100, so there is no random miss chance.
        /// </summary>
        public float dodge;
        public float Crtical;
        public float accuracy;

        public int Pattern_0;
        public int Pattern_1;
        public int Pattern_2;
        public float Pattern_0_atkTime;
        public float Pattern_1_atkTime;
        public float Pattern_2_atkTime;
        public float Pattern_0_casting;
        public float Pattern_1_casting;
        public float Pattern_2_casting;

        public float pattern_0_condChance;
        public float pattern_1_condChance;
        public float pattern_2_condChance;

        public int pattern_0_condType;
        public int pattern_1_condType;
        public int pattern_2_condType;

        public int pattern_0_condTime;
        public int pattern_1_condTime;
        public int pattern_2_condTime;

        public float Pattern_0_power;
        public float Pattern_1_power;
        public float Pattern_2_power;

        public string disblockType;
        public float blockTime;

    }

    /// <summary>
    /// Set only in Init. InitCharacter, EnemySetting and the combat, heal, buff and display methods
    /// dereference it to reach managers, scene objects and effect anchors, so calling them before
    /// Init throws a NullReferenceException.
    /// </summary>
    NewGameSceneMgr _gameSceneMgr;
    /// <summary>
    /// Shared amount slot for damage and heals. SetFinalDamage writes the weapon-rolled figure, and
    /// DefdecreaseDamage overwrites it with each enemy's post-defense result. What GetFinalDamage
    /// returns therefore depends on how far the current action has run.
    /// </summary>
    private float NowFinalDmg;
    /// <summary>
    /// Index of the enemy whose dodge shortCharAttack tests. No method in this class assigns it, so
    /// it holds its default 0.
    /// </summary>
    private int EnemyNum;
    /// <summary>
    /// Selects the heal visual in the three HPrecovery methods: 0 plays EF_02_HEAL, 1 plays
    /// EF_14_SHEAL, and any other value heals with no effect. It is public and not assigned here,
    /// so the caller sets it before the heal runs.
    /// </summary>
    public int SkillEffectType;
    /// <summary>
    /// Each slot's HP as copied at setup, for heroes and enemies alike. It is the fixed denominator
    /// of that slot's HP bar: starting HP 800 and current HP 200 give a fill of 0.25. A slot that
    /// was never filled keeps 0.
    /// </summary>
    public float FirstCharAvrg;
    public float SecondCharAvrg;
    public float ThirdCharAvrg;
    public float FirstEnemyAvrg;
    public float SecondEnemyAvrg;
    public float ThirdEnemyAvrg;
    private float L_FeverGauge;
    private float C_FeverGauge;
    private float R_FeverGauge;
    private float tempAddConditionDmg;
    /// <summary>
    /// Slot of the hero whose action last passed through SetFinalDamage, or -1 when SetFinalDamage
    /// was called with the default num. Effect, condition, heal and buff methods take their source
    /// or target hero from it, so SetFinalDamage has to run for an action before any of them.
    /// </summary>
    private int SaveIndex;
    /// <summary>
    /// SkillDealStart reads this to pick the projectile in SkillBattleEffect. It is public and
    /// never written here, so unless a caller updates it, the previous skill's name is used again.
    /// </summary>
    public string SaveSkillName;

    private void Awake ()
    {
    }

    /// <summary>
    /// The manager reference must be stored before the two setup calls, since both read
    /// characterMgr, enemyMgr and the scene objects through it. Heroes are set up before enemies,
    /// though neither step reads the other's records.
    /// </summary>
    public void Init(NewGameSceneMgr mgr)
    {
        _gameSceneMgr = mgr;
        InitCharacter();
        InitEnemy();
    }
    /// <summary>
    /// Rebuilds all three hero records from nothing, so calling it again discards battle HP, buffs
    /// and fever gauges. Each slot has its own guard. A slot without a party member stays at
    /// defaults (hp 0, atk 0, attack types -1), which the attack and heal code treat as absent.
    /// </summary>
    public void InitCharacter()
    {
        // All three objects exist before any guard runs, so later code can index any slot without
        // a null check, even for a party of one.
        c_BattleCharacter[0] = new BattleCharacter();
        c_BattleCharacter[1] = new BattleCharacter();
        c_BattleCharacter[2] = new BattleCharacter();

        // Filled only when party1 is non-empty and party1_pos is not -1; the second and third
        // slots use the same test on party2 and party3.
        if (!ServerData.party1.Equals(string.Empty) && !ServerData.party1_pos.Equals(-1))
            {
                // Name, code and base stats are read from c_Character at Constants.CharPos_0,
                // while the skill effect tables further down are read at ServerData.party1_pos.
                // These are separate indices, and both have to point at this hero for the record
                // to describe one character.
                c_BattleCharacter[Constants.CharLocation_0].name = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].name;
                c_BattleCharacter[Constants.CharLocation_0].code = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].code;
                
                c_BattleCharacter[Constants.CharLocation_0].MainStat = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].MainStat;

                c_BattleCharacter[Constants.CharLocation_0].str = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].str;
                c_BattleCharacter[Constants.CharLocation_0].dex = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].dex;
                c_BattleCharacter[Constants.CharLocation_0].intel = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].intel;

                // Chooses the base stat that becomes atk. Example: MainStat "agility" with str 40
                // and dex 25 gives atk 25. A value matching none of the three strings leaves atk
                // at 0, and every damage amount from this hero is then 0.
                if (c_BattleCharacter[Constants.CharLocation_0].MainStat == "power") {                                
                    c_BattleCharacter[Constants.CharLocation_0].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].str;
                }
                else if (c_BattleCharacter[Constants.CharLocation_0].MainStat == "agility") {
                    c_BattleCharacter[Constants.CharLocation_0].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].dex;
                }
                else if (c_BattleCharacter[Constants.CharLocation_0].MainStat == "intellect") {
                    c_BattleCharacter[Constants.CharLocation_0].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].intel;
                }
				
		        c_BattleCharacter[Constants.CharLocation_0].evade = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].evade;
                c_BattleCharacter[Constants.CharLocation_0].cri = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].cri;
                // The copied HP is the hero's full HP for this battle, and at the end of the block
                // it is saved as FirstCharAvrg for the HP bar. The heal cap is read later from
                // c_Character hp, which the HP buff can raise above this value.
                c_BattleCharacter[Constants.CharLocation_0].hp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp;
                c_BattleCharacter[Constants.CharLocation_0].def = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].def;
                c_BattleCharacter[Constants.CharLocation_0].hat = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hat;
                c_BattleCharacter[Constants.CharLocation_0].accuracy = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].accuracy;

                c_BattleCharacter[Constants.CharLocation_0].Skill_0 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Skill_0;
                c_BattleCharacter[Constants.CharLocation_0].Skill_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Skill_1;

                // UseSkill reads these. With atk 100 and SkillPower_0 2.0, the skill-0 amount is
                // 200 before the weapon roll.
                c_BattleCharacter[Constants.CharLocation_0].SkillPower_0 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].SkillPower_0;
                c_BattleCharacter[Constants.CharLocation_0].SkillPower_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].SkillPower_1;

                c_BattleCharacter[Constants.CharLocation_0].NomalAtk1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk1;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk2 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk2;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk3 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk3;
                // If the source holds -1, or any value other than 0, 1 or 2, for a step,
                // BattleStart applies nothing for that step.
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk1Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk1Type;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk2Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk2Type;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk3Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk3Type;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtkType1_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtkType1;
                c_BattleCharacter[Constants.CharLocation_0].Add_Condition1_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Add_Condition1;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtkType2_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtkType2;
                c_BattleCharacter[Constants.CharLocation_0].Add_Condition2_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Add_Condition2;
                c_BattleCharacter[Constants.CharLocation_0].Add_Condition3_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Add_Condition3;
                c_BattleCharacter[Constants.CharLocation_0].Add_Condition3_2 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Add_Condition3;

                // Per-use gauge gains for the three normal steps and two skills. Being value
                // copies, later edits to c_Character do not change the gains for this battle.
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk1_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk1_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk2_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk2_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_0].NomalAtk3_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].NomalAtk3_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_0].Skill0_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Skill0_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_0].Skill1_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Skill1_FeverGauge;
                
                // Ex skill name and power for UseFever, which stores (int)(atk * Ex_SkillPower)
                // before the weapon roll.
                c_BattleCharacter[Constants.CharLocation_0].Ex_Skill = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Ex_Skill;
                c_BattleCharacter[Constants.CharLocation_0].Ex_SkillPower = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].Ex_SkillPower;

                // The gauge begins at 0 for the battle. This method does not touch the Ex bar
                // sprite or the L_FeverOn flag, which keep whatever state they had.
                c_BattleCharacter[Constants.CharLocation_0].FeverGauge = 0;

                // From here on the source index switches from Constants.CharPos_0 to
                // ServerData.party1_pos. The fields are copied one by one in three groups, marked
                // by the _0, _1 and _ex suffixes.
                c_BattleCharacter[Constants.CharLocation_0].damagedebuff_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damagedebuff_0;
                c_BattleCharacter[Constants.CharLocation_0].damagedebuffvalue_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damagedebuffvalue_0;

                c_BattleCharacter[Constants.CharLocation_0].recovery_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].recovery_0;
                c_BattleCharacter[Constants.CharLocation_0].damage_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damage_type_0;
                c_BattleCharacter[Constants.CharLocation_0].recovery_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].recovery_type_0;
                c_BattleCharacter[Constants.CharLocation_0].reuse_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].reuse_time_0;
                c_BattleCharacter[Constants.CharLocation_0].eventuality_gauge_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].eventuality_gauge_0;

                c_BattleCharacter[Constants.CharLocation_0].debuff_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_0;
                c_BattleCharacter[Constants.CharLocation_0].debuff_percentage_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_percentage_0;
                c_BattleCharacter[Constants.CharLocation_0].debuff_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_time_0;

                c_BattleCharacter[Constants.CharLocation_0].buff1_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff1_0;
                c_BattleCharacter[Constants.CharLocation_0].buff1_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff1_value_0;
                c_BattleCharacter[Constants.CharLocation_0].buff2_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff2_0;
                c_BattleCharacter[Constants.CharLocation_0].buff2_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff2_value_0;
                c_BattleCharacter[Constants.CharLocation_0].buff3_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff3_0;
                c_BattleCharacter[Constants.CharLocation_0].buff3_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff3_value_0;
                c_BattleCharacter[Constants.CharLocation_0].buff_percentage_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_percentage_0;
                c_BattleCharacter[Constants.CharLocation_0].buff_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_type_0;
                c_BattleCharacter[Constants.CharLocation_0].buff_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_time_0;

                c_BattleCharacter[Constants.CharLocation_0].damagedebuff_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damagedebuff_1;
                c_BattleCharacter[Constants.CharLocation_0].damagedebuffvalue_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damagedebuffvalue_1;
                c_BattleCharacter[Constants.CharLocation_0].recovery_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].recovery_1;
                c_BattleCharacter[Constants.CharLocation_0].damage_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damage_type_1;
                c_BattleCharacter[Constants.CharLocation_0].recovery_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].recovery_type_1;
                c_BattleCharacter[Constants.CharLocation_0].reuse_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].reuse_time_1;
                c_BattleCharacter[Constants.CharLocation_0].eventuality_gauge_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].eventuality_gauge_1;

                c_BattleCharacter[Constants.CharLocation_0].debuff_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_1;
                c_BattleCharacter[Constants.CharLocation_0].debuff_percentage_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_percentage_1;
                c_BattleCharacter[Constants.CharLocation_0].debuff_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_time_1;

                c_BattleCharacter[Constants.CharLocation_0].buff1_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff1_1;
                c_BattleCharacter[Constants.CharLocation_0].buff1_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff1_value_1;
                c_BattleCharacter[Constants.CharLocation_0].buff2_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff2_1;
                c_BattleCharacter[Constants.CharLocation_0].buff2_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff2_value_1;
                c_BattleCharacter[Constants.CharLocation_0].buff3_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff3_1;
                c_BattleCharacter[Constants.CharLocation_0].buff3_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff3_value_1;
                c_BattleCharacter[Constants.CharLocation_0].buff_percentage_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_percentage_1;
                c_BattleCharacter[Constants.CharLocation_0].buff_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_type_1;
                c_BattleCharacter[Constants.CharLocation_0].buff_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_time_1;

                                
                c_BattleCharacter[Constants.CharLocation_0].damagedebuff_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damagedebuff_ex;
                c_BattleCharacter[Constants.CharLocation_0].damagedebuffvalue_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damagedebuffvalue_ex;
                c_BattleCharacter[Constants.CharLocation_0].recovery_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].recovery_ex;
                c_BattleCharacter[Constants.CharLocation_0].damage_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].damage_type_ex;
                c_BattleCharacter[Constants.CharLocation_0].recovery_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].recovery_type_ex;
                c_BattleCharacter[Constants.CharLocation_0].reuse_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].reuse_time_1;
                c_BattleCharacter[Constants.CharLocation_0].eventuality_gauge_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].eventuality_gauge_ex;

                c_BattleCharacter[Constants.CharLocation_0].debuff_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_ex;
                c_BattleCharacter[Constants.CharLocation_0].debuff_percentage_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_percentage_ex;
                c_BattleCharacter[Constants.CharLocation_0].debuff_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].debuff_time_ex;

                c_BattleCharacter[Constants.CharLocation_0].buff1_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff1_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff1_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff1_value_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff2_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff2_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff2_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff2_value_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff3_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff3_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff3_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff3_value_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff_percentage_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_percentage_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_type_ex;
                c_BattleCharacter[Constants.CharLocation_0].buff_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party1_pos].buff_time_ex;

                // Saved after hp is copied, so the denominator is the full starting HP;
                // L_HPrecovery divides by it. If the guard fails, the field stays 0.
                FirstCharAvrg = c_BattleCharacter[Constants.CharLocation_0].hp;
            }

        // Second slot, same pattern with party2: CharLocation_1 receives stats from CharPos_1 and
        // effect tables from ServerData.party2_pos. The assignments do not depend on each other,
        // except that MainStat is copied before the test that reads it.
        if (!ServerData.party2.Equals(string.Empty) && !ServerData.party2_pos.Equals(-1))
        {
                c_BattleCharacter[Constants.CharLocation_1].name = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].name;
                c_BattleCharacter[Constants.CharLocation_1].MainStat = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].MainStat;
                c_BattleCharacter[Constants.CharLocation_1].code = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].code;
                c_BattleCharacter[Constants.CharLocation_1].str = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str;
                c_BattleCharacter[Constants.CharLocation_1].dex = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].dex;
                c_BattleCharacter[Constants.CharLocation_1].intel = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].intel;

                if (c_BattleCharacter[Constants.CharLocation_1].MainStat == "power")
                {
                    c_BattleCharacter[Constants.CharLocation_1].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str;
                }
                else if (c_BattleCharacter[Constants.CharLocation_1].MainStat == "agility")
                {
                    c_BattleCharacter[Constants.CharLocation_1].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].dex;                    
                }
                else if (c_BattleCharacter[Constants.CharLocation_1].MainStat == "intellect")
                {                   
                    c_BattleCharacter[Constants.CharLocation_1].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].intel;
                }

                c_BattleCharacter[Constants.CharLocation_1].evade = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].evade;
                c_BattleCharacter[Constants.CharLocation_1].cri = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].cri;
                c_BattleCharacter[Constants.CharLocation_1].hp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp;
                c_BattleCharacter[Constants.CharLocation_1].def = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].def;
                c_BattleCharacter[Constants.CharLocation_1].hat = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hat;
                c_BattleCharacter[Constants.CharLocation_1].accuracy = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].accuracy;

                c_BattleCharacter[Constants.CharLocation_1].Skill_0 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Skill_0;
                c_BattleCharacter[Constants.CharLocation_1].Skill_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Skill_1;

                c_BattleCharacter[Constants.CharLocation_1].SkillPower_0 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].SkillPower_0;
                c_BattleCharacter[Constants.CharLocation_1].SkillPower_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].SkillPower_1;

                c_BattleCharacter[Constants.CharLocation_1].NomalAtk1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk1;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk2 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk2;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk3 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk3;

                // The three step types are assigned in a different order here than in the first
                // block; each is a plain copy, so the order has no effect.
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk2Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk2Type;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk3Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk3Type;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk1Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk1Type;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtkType1_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtkType1;
                c_BattleCharacter[Constants.CharLocation_1].Add_Condition1_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Add_Condition1;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtkType2_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtkType2;
                c_BattleCharacter[Constants.CharLocation_1].Add_Condition2_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Add_Condition2;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtkType3_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtkType3;
                c_BattleCharacter[Constants.CharLocation_1].Add_Condition3_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Add_Condition3;

                c_BattleCharacter[Constants.CharLocation_1].NomalAtk1_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk1_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk2_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk2_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_1].NomalAtk3_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].NomalAtk3_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_1].Skill0_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Skill0_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_1].Skill1_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Skill1_FeverGauge;

                c_BattleCharacter[Constants.CharLocation_1].Ex_Skill = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Ex_Skill;
                c_BattleCharacter[Constants.CharLocation_1].Ex_SkillPower = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].Ex_SkillPower;

                c_BattleCharacter[Constants.CharLocation_1].FeverGauge = 0;

                c_BattleCharacter[Constants.CharLocation_1].damagedebuff_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damagedebuff_0;
                c_BattleCharacter[Constants.CharLocation_1].damagedebuffvalue_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damagedebuffvalue_0;
                c_BattleCharacter[Constants.CharLocation_1].recovery_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].recovery_0;
                c_BattleCharacter[Constants.CharLocation_1].damage_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damage_type_0;
                c_BattleCharacter[Constants.CharLocation_1].recovery_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].recovery_type_0;
                c_BattleCharacter[Constants.CharLocation_1].reuse_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].reuse_time_0;
                c_BattleCharacter[Constants.CharLocation_1].eventuality_gauge_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].eventuality_gauge_0;

                c_BattleCharacter[Constants.CharLocation_1].debuff_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_0;
                c_BattleCharacter[Constants.CharLocation_1].debuff_percentage_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_percentage_0;
                c_BattleCharacter[Constants.CharLocation_1].debuff_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_time_0;

                c_BattleCharacter[Constants.CharLocation_1].buff1_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff1_0;
                c_BattleCharacter[Constants.CharLocation_1].buff1_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff1_value_0;
                c_BattleCharacter[Constants.CharLocation_1].buff2_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff2_0;
                c_BattleCharacter[Constants.CharLocation_1].buff2_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff2_value_0;
                c_BattleCharacter[Constants.CharLocation_1].buff3_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff3_0;
                c_BattleCharacter[Constants.CharLocation_1].buff3_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff3_value_0;
                c_BattleCharacter[Constants.CharLocation_1].buff_percentage_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_percentage_0;
                c_BattleCharacter[Constants.CharLocation_1].buff_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_type_0;
                c_BattleCharacter[Constants.CharLocation_1].buff_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_time_0;

                c_BattleCharacter[Constants.CharLocation_1].damagedebuff_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damagedebuff_1;
                c_BattleCharacter[Constants.CharLocation_1].damagedebuffvalue_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damagedebuffvalue_1;
                c_BattleCharacter[Constants.CharLocation_1].recovery_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].recovery_1;
                c_BattleCharacter[Constants.CharLocation_1].damage_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damage_type_1;
                c_BattleCharacter[Constants.CharLocation_1].recovery_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].recovery_type_1;
                c_BattleCharacter[Constants.CharLocation_1].reuse_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].reuse_time_1;
                c_BattleCharacter[Constants.CharLocation_1].eventuality_gauge_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].eventuality_gauge_1;

                c_BattleCharacter[Constants.CharLocation_1].debuff_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_1;
                c_BattleCharacter[Constants.CharLocation_1].debuff_percentage_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_percentage_1;
                c_BattleCharacter[Constants.CharLocation_1].debuff_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_time_1;

                c_BattleCharacter[Constants.CharLocation_1].buff1_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff1_1;
                c_BattleCharacter[Constants.CharLocation_1].buff1_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff1_value_1;
                c_BattleCharacter[Constants.CharLocation_1].buff2_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff2_1;
                c_BattleCharacter[Constants.CharLocation_1].buff2_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff2_value_1;
                c_BattleCharacter[Constants.CharLocation_1].buff3_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff3_1;
                c_BattleCharacter[Constants.CharLocation_1].buff3_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff3_value_1;
                c_BattleCharacter[Constants.CharLocation_1].buff_percentage_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_percentage_1;
                c_BattleCharacter[Constants.CharLocation_1].buff_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_type_1;
                c_BattleCharacter[Constants.CharLocation_1].buff_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_time_1;

                c_BattleCharacter[Constants.CharLocation_1].damagedebuff_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damagedebuff_ex;
                c_BattleCharacter[Constants.CharLocation_1].damagedebuffvalue_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damagedebuffvalue_ex;
                c_BattleCharacter[Constants.CharLocation_1].recovery_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].recovery_ex;
                c_BattleCharacter[Constants.CharLocation_1].damage_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].damage_type_ex;
                c_BattleCharacter[Constants.CharLocation_1].recovery_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].recovery_type_ex;
                c_BattleCharacter[Constants.CharLocation_1].reuse_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].reuse_time_1;
                c_BattleCharacter[Constants.CharLocation_1].eventuality_gauge_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].eventuality_gauge_ex;

                c_BattleCharacter[Constants.CharLocation_1].debuff_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_ex;
                c_BattleCharacter[Constants.CharLocation_1].debuff_percentage_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_percentage_ex;
                c_BattleCharacter[Constants.CharLocation_1].debuff_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].debuff_time_ex;

                c_BattleCharacter[Constants.CharLocation_1].buff1_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff1_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff1_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff1_value_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff2_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff2_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff2_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff2_value_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff3_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff3_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff3_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff3_value_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff_percentage_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_percentage_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_type_ex;
                c_BattleCharacter[Constants.CharLocation_1].buff_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party2_pos].buff_time_ex;

                // Bar denominator for C_HPrecovery.
                SecondCharAvrg = c_BattleCharacter[Constants.CharLocation_1].hp;
            }

        // Third slot, the same copy using party3, CharLocation_2, CharPos_2 and
        // ServerData.party3_pos.
        if (!ServerData.party3.Equals(string.Empty) && !ServerData.party3_pos.Equals(-1))
            {
                c_BattleCharacter[Constants.CharLocation_2].name = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].name;
                c_BattleCharacter[Constants.CharLocation_2].MainStat = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].MainStat;
                
                c_BattleCharacter[Constants.CharLocation_2].code = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].code;

                c_BattleCharacter[Constants.CharLocation_2].str = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str;
                c_BattleCharacter[Constants.CharLocation_2].dex = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].dex;
                c_BattleCharacter[Constants.CharLocation_2].intel = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].intel;

                if (c_BattleCharacter[Constants.CharLocation_2].MainStat == "power")
                {
                    c_BattleCharacter[Constants.CharLocation_2].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str;
                }
                else if (c_BattleCharacter[Constants.CharLocation_2].MainStat == "agility")
                {
                    c_BattleCharacter[Constants.CharLocation_2].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].dex;                    
                }
                else if (c_BattleCharacter[Constants.CharLocation_2].MainStat == "intellect")
                {                    
                    c_BattleCharacter[Constants.CharLocation_2].atk = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].intel;
                }

                c_BattleCharacter[Constants.CharLocation_2].evade = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].evade;
                c_BattleCharacter[Constants.CharLocation_2].cri = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].cri;
                c_BattleCharacter[Constants.CharLocation_2].hp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp;
                c_BattleCharacter[Constants.CharLocation_2].def = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].def;
                c_BattleCharacter[Constants.CharLocation_2].hat = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hat;
                c_BattleCharacter[Constants.CharLocation_2].accuracy = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].accuracy;

                c_BattleCharacter[Constants.CharLocation_2].Skill_0 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Skill_0;
                c_BattleCharacter[Constants.CharLocation_2].Skill_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Skill_1;

                c_BattleCharacter[Constants.CharLocation_2].SkillPower_0 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].SkillPower_0;
                c_BattleCharacter[Constants.CharLocation_2].SkillPower_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].SkillPower_1;

                c_BattleCharacter[Constants.CharLocation_2].NomalAtk1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk1;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk2 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk2;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk3 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk3;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk1Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk1Type;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk2Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk2Type;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk3Type = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk3Type;

                c_BattleCharacter[Constants.CharLocation_2].NomalAtkType1_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtkType1;
                c_BattleCharacter[Constants.CharLocation_2].Add_Condition1_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Add_Condition1;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtkType2_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtkType2;
                c_BattleCharacter[Constants.CharLocation_2].Add_Condition2_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Add_Condition2;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtkType3_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtkType3;
                c_BattleCharacter[Constants.CharLocation_2].Add_Condition3_1 = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Add_Condition3;

                c_BattleCharacter[Constants.CharLocation_2].NomalAtk1_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk1_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk2_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk2_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_2].NomalAtk3_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].NomalAtk3_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_2].Skill0_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Skill0_FeverGauge;
                c_BattleCharacter[Constants.CharLocation_2].Skill1_FeverGauge = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Skill1_FeverGauge;

                c_BattleCharacter[Constants.CharLocation_2].Ex_Skill = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Ex_Skill;
                c_BattleCharacter[Constants.CharLocation_2].Ex_SkillPower = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].Ex_SkillPower;

                c_BattleCharacter[Constants.CharLocation_2].FeverGauge = 0;

                c_BattleCharacter[Constants.CharLocation_2].damagedebuff_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damagedebuff_0;
                c_BattleCharacter[Constants.CharLocation_2].damagedebuffvalue_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damagedebuffvalue_0;
                c_BattleCharacter[Constants.CharLocation_2].recovery_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].recovery_0;
                c_BattleCharacter[Constants.CharLocation_2].damage_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damage_type_0;
                c_BattleCharacter[Constants.CharLocation_2].recovery_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].recovery_type_0;
                c_BattleCharacter[Constants.CharLocation_2].reuse_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].reuse_time_0;
                c_BattleCharacter[Constants.CharLocation_2].eventuality_gauge_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].eventuality_gauge_0;

                c_BattleCharacter[Constants.CharLocation_2].debuff_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_0;
                c_BattleCharacter[Constants.CharLocation_2].debuff_percentage_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_percentage_0;
                c_BattleCharacter[Constants.CharLocation_2].debuff_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_time_0;

                c_BattleCharacter[Constants.CharLocation_2].buff1_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff1_0;
                c_BattleCharacter[Constants.CharLocation_2].buff1_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff1_value_0;
                c_BattleCharacter[Constants.CharLocation_2].buff2_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff2_0;
                c_BattleCharacter[Constants.CharLocation_2].buff2_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff2_value_0;
                c_BattleCharacter[Constants.CharLocation_2].buff3_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff3_0;
                c_BattleCharacter[Constants.CharLocation_2].buff3_value_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff3_value_0;
                c_BattleCharacter[Constants.CharLocation_2].buff_percentage_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_percentage_0;
                c_BattleCharacter[Constants.CharLocation_2].buff_type_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_type_0;
                c_BattleCharacter[Constants.CharLocation_2].buff_time_0 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_time_0;

                c_BattleCharacter[Constants.CharLocation_2].damagedebuff_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damagedebuff_1;
                c_BattleCharacter[Constants.CharLocation_2].damagedebuffvalue_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damagedebuffvalue_1;
                c_BattleCharacter[Constants.CharLocation_2].recovery_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].recovery_1;
                c_BattleCharacter[Constants.CharLocation_2].damage_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damage_type_1;
                c_BattleCharacter[Constants.CharLocation_2].recovery_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].recovery_type_1;
                c_BattleCharacter[Constants.CharLocation_2].reuse_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].reuse_time_1;
                c_BattleCharacter[Constants.CharLocation_2].eventuality_gauge_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].eventuality_gauge_1;

                c_BattleCharacter[Constants.CharLocation_2].debuff_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_1;
                c_BattleCharacter[Constants.CharLocation_2].debuff_percentage_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_percentage_1;
                c_BattleCharacter[Constants.CharLocation_2].debuff_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_time_1;

                c_BattleCharacter[Constants.CharLocation_2].buff1_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff1_1;
                c_BattleCharacter[Constants.CharLocation_2].buff1_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff1_value_1;
                c_BattleCharacter[Constants.CharLocation_2].buff2_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff2_1;
                c_BattleCharacter[Constants.CharLocation_2].buff2_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff2_value_1;
                c_BattleCharacter[Constants.CharLocation_2].buff3_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff3_1;
                c_BattleCharacter[Constants.CharLocation_2].buff3_value_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff3_value_1;
                c_BattleCharacter[Constants.CharLocation_2].buff_percentage_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_percentage_1;
                c_BattleCharacter[Constants.CharLocation_2].buff_type_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_type_1;
                c_BattleCharacter[Constants.CharLocation_2].buff_time_1 = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_time_1;

                c_BattleCharacter[Constants.CharLocation_2].damagedebuff_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damagedebuff_ex;
                c_BattleCharacter[Constants.CharLocation_2].damagedebuffvalue_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damagedebuffvalue_ex;
                c_BattleCharacter[Constants.CharLocation_2].recovery_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].recovery_ex;
                c_BattleCharacter[Constants.CharLocation_2].damage_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].damage_type_ex;
                c_BattleCharacter[Constants.CharLocation_2].recovery_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].recovery_type_ex;
                c_BattleCharacter[Constants.CharLocation_2].reuse_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].reuse_time_1;
                c_BattleCharacter[Constants.CharLocation_2].eventuality_gauge_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].eventuality_gauge_ex;

                c_BattleCharacter[Constants.CharLocation_2].debuff_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_ex;
                c_BattleCharacter[Constants.CharLocation_2].debuff_percentage_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_percentage_ex;
                c_BattleCharacter[Constants.CharLocation_2].debuff_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].debuff_time_ex;

                c_BattleCharacter[Constants.CharLocation_2].buff1_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff1_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff1_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff1_value_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff2_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff2_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff2_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff2_value_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff3_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff3_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff3_value_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff3_value_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff_percentage_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_percentage_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff_type_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_type_ex;
                c_BattleCharacter[Constants.CharLocation_2].buff_time_ex = _gameSceneMgr.characterMgr.c_Character[ServerData.party3_pos].buff_time_ex;

                // Bar denominator for R_HPrecovery.
                ThirdCharAvrg = c_BattleCharacter[Constants.CharLocation_2].hp;
            }
    }

    /// <summary>
    /// For each of the three enemy positions that is &gt;= 0, copies the enemy from
    /// enemyMgr.c_enemy at Constants.EnemyPos_N into c_BattleEnemy at EnemyLocation_N, records its
    /// starting HP, refills its HP bar and restarts its entry tween. It writes into existing
    /// records, so c_BattleEnemy must already hold objects (InitEnemy allocates them). A slot whose
    /// position is negative keeps whatever values it had before.
    /// </summary>
    public void EnemySetting()
    {
        // A negative position means no enemy is there; HideDamage and EnemyDieCheck use the same
        // test before touching _Enemy.
        if (Constants.EnemyPos_0 >= 0)
        {
            // Writes into the record InitEnemy allocated: the source entry is enemyMgr.c_enemy at
            // EnemyPos_0, and the target record sits at EnemyLocation_0.
            c_BattleEnemy[Constants.EnemyLocation_0].name = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].name;
            c_BattleEnemy[Constants.EnemyLocation_0].atk = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].atk;
            c_BattleEnemy[Constants.EnemyLocation_0].hp = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].hp;
            c_BattleEnemy[Constants.EnemyLocation_0].Def = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Def;
            c_BattleEnemy[Constants.EnemyLocation_0].dodge = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].dodge;
            c_BattleEnemy[Constants.EnemyLocation_0].Crtical = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Crtical;
            c_BattleEnemy[Constants.EnemyLocation_0].accuracy = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].accuracy;

            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_0 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_0;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_1 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_1;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_2 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_2;

            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_0_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_0_atkTime;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_1_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_1_atkTime;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_2_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_2_atkTime;

            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_0_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_0_power;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_1_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_1_power;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_2_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_2_power;

            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_0_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_0_casting;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_1_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_1_casting;
            c_BattleEnemy[Constants.EnemyLocation_0].Pattern_2_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].Pattern_2_casting;

            c_BattleEnemy[Constants.EnemyLocation_0].pattern_0_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_0_condChance;
            c_BattleEnemy[Constants.EnemyLocation_0].pattern_1_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_1_condChance;
            c_BattleEnemy[Constants.EnemyLocation_0].pattern_2_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_2_condChance;

            c_BattleEnemy[Constants.EnemyLocation_0].pattern_0_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_0_condType;
            c_BattleEnemy[Constants.EnemyLocation_0].pattern_1_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_1_condType;
            c_BattleEnemy[Constants.EnemyLocation_0].pattern_2_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_2_condType;

            c_BattleEnemy[Constants.EnemyLocation_0].pattern_0_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_0_condTime;
            c_BattleEnemy[Constants.EnemyLocation_0].pattern_1_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_1_condTime;
            c_BattleEnemy[Constants.EnemyLocation_0].pattern_2_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].pattern_2_condTime;

            c_BattleEnemy[Constants.EnemyLocation_0].disblockType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].disblockType;
            c_BattleEnemy[Constants.EnemyLocation_0].blockTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_0].blockTime;
            
			// Starting HP is saved before any hit. BattleEffect divides current HP by it, so 300
			// left of 1200 shows 0.25.
			FirstEnemyAvrg = c_BattleEnemy[Constants.EnemyLocation_0].hp;
            // The bar is set to full here because BattleEffect only updates it after a hit.
            // Without this, an enemy object that held a lower fill would keep showing it until
            // first struck.
            _gameSceneMgr._Enemy[Constants.EnemyPos_0]
                .transform.Find("Hp_Bottom").Find("Hp_Top")
                .GetComponent<UISprite>().fillAmount = 1;
            // ResetToBeginning returns the tween to its first frame before Play(true) runs it
            // forward, so the entry movement replays each time EnemySetting runs.
            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<TweenPosition>().ResetToBeginning();
            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<TweenPosition>().Play(true);
            
        }
        // Second enemy slot: the same copy, bar refill and tween restart for EnemyPos_1 and
        // EnemyLocation_1.
        if (Constants.EnemyPos_1 >= 0)
        {
            c_BattleEnemy[Constants.EnemyLocation_1].name = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].name;
            c_BattleEnemy[Constants.EnemyLocation_1].atk = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].atk;
            c_BattleEnemy[Constants.EnemyLocation_1].hp = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].hp;
            c_BattleEnemy[Constants.EnemyLocation_1].Def = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Def;
            c_BattleEnemy[Constants.EnemyLocation_1].dodge = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].dodge;
            c_BattleEnemy[Constants.EnemyLocation_1].Crtical = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Crtical;
            c_BattleEnemy[Constants.EnemyLocation_1].accuracy = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].accuracy;

            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_0 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_0;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_1 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_1;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_2 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_2;

            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_0_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_0_atkTime;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_1_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_1_atkTime;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_2_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_2_atkTime;

            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_0_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_0_power;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_1_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_1_power;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_2_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_2_power;

            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_0_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_0_casting;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_1_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_1_casting;
            c_BattleEnemy[Constants.EnemyLocation_1].Pattern_2_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].Pattern_2_casting;

            c_BattleEnemy[Constants.EnemyLocation_1].pattern_0_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_0_condChance;
            c_BattleEnemy[Constants.EnemyLocation_1].pattern_1_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_1_condChance;
            c_BattleEnemy[Constants.EnemyLocation_1].pattern_2_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_2_condChance;

            c_BattleEnemy[Constants.EnemyLocation_1].pattern_0_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_0_condType;
            c_BattleEnemy[Constants.EnemyLocation_1].pattern_1_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_1_condType;
            c_BattleEnemy[Constants.EnemyLocation_1].pattern_2_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_2_condType;

            c_BattleEnemy[Constants.EnemyLocation_1].pattern_0_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_0_condTime;
            c_BattleEnemy[Constants.EnemyLocation_1].pattern_1_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_1_condTime;
            c_BattleEnemy[Constants.EnemyLocation_1].pattern_2_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].pattern_2_condTime;

            c_BattleEnemy[Constants.EnemyLocation_1].disblockType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].disblockType;
            c_BattleEnemy[Constants.EnemyLocation_1].blockTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_1].blockTime;

            // Bar denominator for the second enemy in BattleEffect.
            SecondEnemyAvrg = c_BattleEnemy[Constants.EnemyLocation_1].hp;
            _gameSceneMgr._Enemy[Constants.EnemyPos_1]
                .transform.Find("Hp_Bottom").Find("Hp_Top")
                .GetComponent<UISprite>().fillAmount = 1;
            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<TweenPosition>().ResetToBeginning();
            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<TweenPosition>().Play(true);
        }
        // Third enemy slot, for EnemyPos_2 and EnemyLocation_2.
        if (Constants.EnemyPos_2 >= 0)
        {
            c_BattleEnemy[Constants.EnemyLocation_2].name = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].name;
            c_BattleEnemy[Constants.EnemyLocation_2].atk = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].atk;
            c_BattleEnemy[Constants.EnemyLocation_2].hp = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].hp;
            c_BattleEnemy[Constants.EnemyLocation_2].Def = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Def;
            c_BattleEnemy[Constants.EnemyLocation_2].dodge = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].dodge;
            c_BattleEnemy[Constants.EnemyLocation_2].Crtical = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Crtical;
            c_BattleEnemy[Constants.EnemyLocation_2].accuracy = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].accuracy;

            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_0 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_0;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_1 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_1;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_2 = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_2;

            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_0_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_0_atkTime;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_1_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_1_atkTime;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_2_atkTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_2_atkTime;

            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_0_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_0_power;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_1_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_1_power;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_2_power = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_2_power;

            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_0_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_0_casting;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_1_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_1_casting;
            c_BattleEnemy[Constants.EnemyLocation_2].Pattern_2_casting = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].Pattern_2_casting;

            c_BattleEnemy[Constants.EnemyLocation_2].pattern_0_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_0_condChance;
            c_BattleEnemy[Constants.EnemyLocation_2].pattern_1_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_1_condChance;
            c_BattleEnemy[Constants.EnemyLocation_2].pattern_2_condChance = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_2_condChance;

            c_BattleEnemy[Constants.EnemyLocation_2].pattern_0_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_0_condType;
            c_BattleEnemy[Constants.EnemyLocation_2].pattern_1_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_1_condType;
            c_BattleEnemy[Constants.EnemyLocation_2].pattern_2_condType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_2_condType;

            c_BattleEnemy[Constants.EnemyLocation_2].pattern_0_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_0_condTime;
            c_BattleEnemy[Constants.EnemyLocation_2].pattern_1_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_1_condTime;
            c_BattleEnemy[Constants.EnemyLocation_2].pattern_2_condTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].pattern_2_condTime;

            c_BattleEnemy[Constants.EnemyLocation_2].disblockType = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].disblockType;
            c_BattleEnemy[Constants.EnemyLocation_2].blockTime = _gameSceneMgr.enemyMgr.c_enemy[Constants.EnemyPos_2].blockTime;

            // Bar denominator for the third enemy in BattleEffect.
            ThirdEnemyAvrg = c_BattleEnemy[Constants.EnemyLocation_2].hp;
            _gameSceneMgr._Enemy[Constants.EnemyPos_2]
                .transform.Find("Hp_Bottom").Find("Hp_Top")
                .GetComponent<UISprite>().fillAmount = 1;
            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<TweenPosition>().ResetToBeginning();
            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<TweenPosition>().Play(true);
        }
    }
    /// <summary>
    /// Allocates three fresh enemy records and fills them. Because the objects are new, a slot
    /// without an enemy stays at hp 0 and every damage loop skips it as dead, and no stats from an
    /// earlier fight carry over.
    /// </summary>
    public void InitEnemy()
    {
        c_BattleEnemy[0] = new BattleEnemy();
        c_BattleEnemy[1] = new BattleEnemy();
        c_BattleEnemy[2] = new BattleEnemy();

        // EnemySetting must follow the allocation because it writes into existing records rather
        // than creating them.
        EnemySetting();
    }

    private float _AddConditionDmg(int DisableCnt, int Charnum, int Enemynum) {
        return 0;
    }


    /// <summary>
    /// Pushes one hero's FeverGauge onto its Ex bar as FeverGauge / 100, and arms the ex skill the
    /// first time the bar reads exactly full: it shows Fever_Label, sets the slot's flag and starts
    /// the ready effect. The flag stops that arming from repeating on later refreshes until
    /// UseFever clears it. Example: gauge 60 gives a fill of 0.6 and nothing else, while gauge 100
    /// gives 1 and arms. A charnum matching no CharLocation does nothing.
    /// </summary>
    private void RefreshFeverGauge(int charnum) {
        if (charnum == Constants.CharLocation_0) {
            Debug.Log("Refresh : c_BattleCharacter[Constants.CharLocation_0].FeverGauge = " + c_BattleCharacter[Constants.CharLocation_0].FeverGauge);
            // FeverGauge is a float, so the division keeps fractions: 45 / 100 gives 0.45.
            _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Ex").GetComponent<UISprite>().fillAmount = c_BattleCharacter[Constants.CharLocation_0].FeverGauge / 100;

            // The test reads fillAmount back from the sprite rather than FeverGauge, so arming
            // depends on the value the sprite holds after the assignment above.
            if (_gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Ex").GetComponent<UISprite>().fillAmount == 1f && L_FeverOn == false) {
                _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Fever_Label").gameObject.SetActive(true);
                L_FeverOn = true;
                // EF_08_SREADY plays once per arming, since the flag just set blocks this branch
                // until the next UseFever.
                Singleton<EffectManager>.Instance.LoopEndTouch(
                        _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                        EffectManager.TYPE.EF_08_SREADY, true);
            }
        } else if (charnum == Constants.CharLocation_1) {
            // Second slot, the same update with C_FeverOn as its flag.
            Debug.Log("Refresh : c_BattleCharacter[Constants.CharLocation_1].FeverGauge = " + c_BattleCharacter[Constants.CharLocation_1].FeverGauge);
            _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Ex").GetComponent<UISprite>().fillAmount = c_BattleCharacter[Constants.CharLocation_1].FeverGauge / 100;

            if (_gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Ex").GetComponent<UISprite>().fillAmount == 1f && C_FeverOn == false) {
                _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Fever_Label").gameObject.SetActive(true);
                C_FeverOn = true;
                Singleton<EffectManager>.Instance.LoopEndTouch(
                        _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                        EffectManager.TYPE.EF_08_SREADY, true);
            }
        } else if (charnum == Constants.CharLocation_2) {
            // Third slot, the same update with R_FeverOn as its flag.
            Debug.Log("Refresh : c_BattleCharacter[Constants.CharLocation_2].FeverGauge = " + c_BattleCharacter[Constants.CharLocation_2].FeverGauge);
            _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Ex").GetComponent<UISprite>().fillAmount = c_BattleCharacter[Constants.CharLocation_2].FeverGauge / 100;

            if (_gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Ex").GetComponent<UISprite>().fillAmount == 1f && R_FeverOn == false) {
                _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Fever_Label").gameObject.SetActive(true);
                R_FeverOn = true;
                Singleton<EffectManager>.Instance.LoopEndTouch(
                        _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                        EffectManager.TYPE.EF_08_SREADY, true);
            }
        }
    }
    /// <summary>
    /// Per-slot ex-skill ready flags. RefreshFeverGauge sets them when the bar is full, only
    /// UseFever clears them, and UseFever requires them before doing anything.
    /// </summary>
    public bool L_FeverOn = false;
    public bool C_FeverOn = false;
    public bool R_FeverOn = false;

    public int L_FEVER_INT;
    public int C_FEVER_INT;
    public int R_FEVER_INT;

    /// <summary>
    /// Fires the armed ex skill of slot num, and does nothing if that slot's flag is off. It clears
    /// the flag, hides the ready label and empties the bar. It then stores the amount through
    /// SetFinalDamage, which applies the weapon roll and sets SaveIndex to num. Control passes to
    /// skillMgr.ExSkillSelect, and only then is FeverGauge zeroed.
    /// </summary>
    public void UseFever(int num)
    {
        int EffectCount=-1;
        // Both conditions are needed: the slot must match and its ready flag must be on. Calling
        // this before the bar fills, or twice for one full bar, does nothing.
        if (num == Constants.CharLocation_0 && L_FeverOn)
        {
            L_FeverOn = false;
            _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Fever_Label").gameObject.SetActive(false);
            _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Ex").GetComponent<UISprite>().fillAmount = 0;


            // Truncated to int before the weapon roll. Example: atk 121 with Ex_SkillPower 2.5
            // gives 302.5, truncated to 302; a roll of 1.1 then stores about 332.2.
            EffectCount = (int)(c_BattleCharacter[Constants.CharLocation_0].atk * c_BattleCharacter[Constants.CharLocation_0].Ex_SkillPower);
            // SetFinalDamage must come before ExSkillSelect, so that whatever the ex skill
            // triggers reads this hero's amount through GetFinalDamage and this hero's slot
            // through SaveIndex.
            SetFinalDamage(num, EffectCount);
            _gameSceneMgr.skillMgr.ExSkillSelect(c_BattleCharacter[Constants.CharLocation_0].Ex_Skill, num);

            // The reset comes after ExSkillSelect, so any gauge the ex skill itself adds to this
            // hero during that call is wiped, while gains for other heroes remain.
            c_BattleCharacter[Constants.CharLocation_0].FeverGauge = 0;
        }
        else if (num == Constants.CharLocation_1 && C_FeverOn)
        {
            C_FeverOn = false;
            _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Fever_Label").gameObject.SetActive(false);
            _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Ex").GetComponent<UISprite>().fillAmount = 0;

            // Same spend for the second slot, gated by C_FeverOn.
            EffectCount = (int)(c_BattleCharacter[Constants.CharLocation_1].atk * c_BattleCharacter[Constants.CharLocation_1].Ex_SkillPower);
            SetFinalDamage(num, EffectCount);
            _gameSceneMgr.skillMgr.ExSkillSelect(c_BattleCharacter[Constants.CharLocation_1].Ex_Skill, num);

            c_BattleCharacter[Constants.CharLocation_1].FeverGauge = 0;
        }
        else if (num == Constants.CharLocation_2 && R_FeverOn)
        {
            R_FeverOn = false;
            _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Fever_Label").gameObject.SetActive(false);
            _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Ex").GetComponent<UISprite>().fillAmount = 0;
            // Same spend for the third slot, gated by R_FeverOn.
            EffectCount = (int)(c_BattleCharacter[Constants.CharLocation_2].atk * c_BattleCharacter[Constants.CharLocation_2].Ex_SkillPower);
            SetFinalDamage(num, EffectCount);
            _gameSceneMgr.skillMgr.ExSkillSelect(c_BattleCharacter[Constants.CharLocation_2].Ex_Skill, num);

            c_BattleCharacter[Constants.CharLocation_2].FeverGauge = 0;
        }
    }


    /// <summary>
    /// Resolves one normal-attack combo step for hero num. DisableCnt 1, 2 or 3 selects the
    /// multiplier, the gauge gain and, in BattleStart, the attack shape; any other value yields 0
    /// damage and no gauge. The result goes through SetFinalDamage (weapon roll, SaveIndex), then
    /// to BattleStart, which spends it on enemies.
    /// </summary>
    public void shortCharAttack(int num, int DisableCnt = 0) {
        Debug.Log("공격!!!!!!!!!!!!!!!!!!!!!!! 카운트 = " + DisableCnt + " 인덱스 = " + num);
        float Dmg = 0.0F;
        float pointer = 1.0f;     // 스킬경우 계산후 들어옴
        bool bNomalSave = false;

        // A hero at 0 HP, including a slot InitCharacter never filled, returns before
        // SetFinalDamage, so SaveIndex and NowFinalDmg keep the previous action's values.
        if (c_BattleCharacter[num].hp <= 0) {
            return;
        }

        // Deterministic hit check: it passes while the enemy's dodge exceeds the hero's accuracy
        // by less than 100. Example: dodge 30 and accuracy 10 give 100 - 20 = 80 > 0, a hit; dodge
        // 150 and accuracy 20 give -30, a miss. The enemy tested is c_BattleEnemy[EnemyNum],
        // whichever enemy the hit later lands on.
        if (100 - (c_BattleEnemy[EnemyNum].dodge - c_BattleCharacter[num].accuracy) > 0) {
            // DisableCnt로 먼저 검사함
            switch (DisableCnt) {
                case 1:
                    // _AddConditionDmg returns 0, so the step's damage is atk times its
                    // multiplier. Example: atk 120 and NomalAtk1 1.2 give 144 before the weapon
                    // roll and defense.
                    Dmg = (c_BattleCharacter[num].atk * c_BattleCharacter[num].NomalAtk1) + _AddConditionDmg(DisableCnt, num, EnemyNum);     // 배율 
                    // The gauge rises only on a hit. RefreshFeverGauge right after updates the bar
                    // and may arm the ex skill within this same call.
                    c_BattleCharacter[num].FeverGauge = c_BattleCharacter[num].FeverGauge + c_BattleCharacter[num].NomalAtk1_FeverGauge;
                    RefreshFeverGauge(num);
                    break;
                case 2:
                    Dmg = (c_BattleCharacter[num].atk * c_BattleCharacter[num].NomalAtk2) + _AddConditionDmg(DisableCnt, num, EnemyNum);
                    c_BattleCharacter[num].FeverGauge = c_BattleCharacter[num].FeverGauge + c_BattleCharacter[num].NomalAtk2_FeverGauge;
                    RefreshFeverGauge(num);
                    break;
                case 3:
                    Dmg = (c_BattleCharacter[num].atk * c_BattleCharacter[num].NomalAtk3) + _AddConditionDmg(DisableCnt, num, EnemyNum);
                    c_BattleCharacter[num].FeverGauge = c_BattleCharacter[num].FeverGauge + c_BattleCharacter[num].NomalAtk3_FeverGauge;
                    RefreshFeverGauge(num);
                    break;
                // Any DisableCnt other than 1, 2 or 3 lands here with Dmg 0 and no gauge gain.
                // BattleStart then finds no attack type and changes nothing, though SaveIndex is
                // still updated.
                default:
                    break;
            }
        } else {
            // A miss leaves Dmg at 0 but still runs SetFinalDamage and BattleStart. The selected
            // shape therefore still resolves against enemies with 0 damage and shows a 0 label,
            // with no gauge gain.
            Debug.Log("MISS");
        }

        Debug.Log("shortCharAttack Dmg = " + Dmg);
        // The weapon roll inside SetFinalDamage multiplies Dmg, so the weapon's min and max values
        // act as multipliers on the step total.
        SetFinalDamage(num, Dmg);
        // BattleStart reads the amount back through GetFinalDamage, so it must follow
        // SetFinalDamage. It also needs DisableCnt to pick the same step's attack type.
        BattleStart(num, DisableCnt);
    }

    private void WeaponAddatk(int charnum, int enemynum)
    {
    }

    private bool activepercent(int num)
    {
        if (UnityEngine.Random.Range(1, 100) <= num)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Prepares the amount for Skill_0 or Skill_1 of hero Charnum, hands the skill name to
    /// skillMgr.SkillSelect, then adds that skill's fever gain and refreshes the bar. Any Skill
    /// value other than 0 or 1 does nothing. The amount and SaveIndex are stored before
    /// SkillSelect, so damage, heal and buff methods it leads to read this hero's values.
    /// </summary>
    public void UseSkill(int Charnum, int Skill) {
        int TempDmg=-1;

        if (Skill == 0) {
            // For skill 0, atk * SkillPower_0 is passed in whole and the weapon roll multiplies
            // it. Example: atk 100, power 1.5 and roll 1.05 store 157.5.
            SetFinalDamage(Charnum, c_BattleCharacter[Charnum].atk * c_BattleCharacter[Charnum].SkillPower_0);
            TempDmg = (int)GetFinalDamage();
            Debug.Log("000000000힐량체크 = " + GetFinalDamage());
            _gameSceneMgr.skillMgr.SkillSelect(c_BattleCharacter[Charnum].Skill_0, Charnum, 0);
            // The gauge is added after SkillSelect returns, so anything SkillSelect does with this
            // hero's gauge sees the value from before this use.
            c_BattleCharacter[Charnum].FeverGauge = c_BattleCharacter[Charnum].FeverGauge + c_BattleCharacter[Charnum].Skill0_FeverGauge;
            RefreshFeverGauge(Charnum);
        } else if (Skill == 1) {
            Debug.Log("c_BattleCharacter[Charnum].Skill_1 = " + c_BattleCharacter[Charnum].Skill_1);
            // Skill 1 takes a different route. atk alone is rolled first, then the product with
            // SkillPower_1 is truncated to int. Example: atk 100, roll 1.05 and power 1.5 give
            // 157.5, truncated to 157.
            SetFinalDamage(Charnum, c_BattleCharacter[Charnum].atk);
            TempDmg = (int)(GetFinalDamage() * c_BattleCharacter[Charnum].SkillPower_1);
            // The true argument stores TempDmg as given, without a second weapon roll, and still
            // sets SaveIndex to Charnum.
            SetFinalDamage(Charnum, TempDmg, true);
            Debug.Log("111111111힐량체크 = " + GetFinalDamage());
            _gameSceneMgr.skillMgr.SkillSelect(c_BattleCharacter[Charnum].Skill_1, Charnum, 1);
            c_BattleCharacter[Charnum].FeverGauge = c_BattleCharacter[Charnum].FeverGauge + c_BattleCharacter[Charnum].Skill1_FeverGauge;
            RefreshFeverGauge(Charnum);
        }
    }

    /// <summary>
    /// Hides the damage label on every enemy whose position is &gt;= 0, alive or not. BattleEffect
    /// turns a label back on at the next hit.
    /// </summary>
    public void HideDamage()
    {
        if (Constants.EnemyPos_0 >= 0)
        {
            _gameSceneMgr._Enemy[Constants.EnemyPos_0]
            .transform.Find("Damage_Label").gameObject.SetActive(false);
        }
        if (Constants.EnemyPos_1 >= 0)
        {
            _gameSceneMgr._Enemy[Constants.EnemyPos_1]
            .transform.Find("Damage_Label").gameObject.SetActive(false);
        }
        if (Constants.EnemyPos_2 >= 0)
        {
            _gameSceneMgr._Enemy[Constants.EnemyPos_2]
            .transform.Find("Damage_Label").gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Chooses a projectile effect from the skill name and shoots it from the hero at SaveIndex to
    /// the enemy at tempEnemyNum. Names not listed keep the starting EF_15_ATTACK_01. Nothing is
    /// shot when SaveIndex or tempEnemyNum matches none of the three locations.
    /// </summary>
    public void SkillBattleEffect(int tempEnemyNum, string type)
    {
        // The starting value doubles as the fallback: unlisted names, and a null name, land in
        // default and keep it.
        EffectManager.TYPE temptype = EffectManager.TYPE.EF_15_ATTACK_01;
        switch (type)
        {

            case "skill_cha001_n_a2":
            case "skill_cha001_n_u1":
            case "skill_cha001_r_a2":
            case "skill_cha001_r_u1":
            case "skill_cha001_u_a2":
            case "skill_cha001_u_u1":
            case "skill_cha001_l_a2":
            case "skill_cha001_l_u1":
            case "skill_cha003_r_a1":
            case "skill_cha003_r_u1":
            case "skill_cha003_u_a1":
            case "skill_cha003_u_u1":
            case "skill_cha007_u_u1":
            case "skill_cha007_l_u1":
            case "skill_cha013_r_a1":
            case "skill_cha013_u_a1":
                temptype = EffectManager.TYPE.EF_15_ATTACK_01;
                break;
            case "skill_cha001_n_a1":
            case "skill_cha001_r_a1":
            case "skill_cha001_u_a1":
            case "skill_cha001_l_a1":
                temptype = EffectManager.TYPE.EF_15_ATTACK_02;
                break;
            case "skill_cha005_u_a1":
            case "skill_cha005_l_a1":
            case "skill_cha012_n_a2":
            case "skill_cha012_r_a2":
            case "skill_cha012_u_a2":
            case "skill_cha012_l_a2":
                temptype = EffectManager.TYPE.EF_15_ATTACK_03;
                break;
            case "skill_cha012_n_a1":
            case "skill_cha012_r_a1":
            case "skill_cha012_u_a1":
            case "skill_cha012_l_a1":
                temptype = EffectManager.TYPE.EF_15_ATTACK_04;
                break;
            case "skill_cha017_n_u1":
            case "skill_cha017_r_u1":
            case "skill_cha017_u_u1":
            case "skill_cha017_l_u1":
                temptype = EffectManager.TYPE.EF_16_ATTACK_01;
                break;
            case "skill_cha008_u_a1":
            case "skill_cha008_l_a1":
                temptype = EffectManager.TYPE.EF_16_ATTACK_02;
                break;
            case "skill_cha017_r_a1":
            case "skill_cha017_u_a1":
            case "skill_cha017_l_a1":
                temptype = EffectManager.TYPE.EF_16_ATTACK_03;
                break;
            // Some groups share a target type: this group and the earlier cha005/cha012 group both
            // map to EF_15_ATTACK_03.
            case "skill_cha010_n_a1":
            case "skill_cha010_r_a1":
            case "skill_cha010_u_a1":
            case "skill_cha010_l_a1":
                temptype = EffectManager.TYPE.EF_15_ATTACK_03;
                break;
            case "skill_cha010_n_a2":
            case "skill_cha010_r_a2":
            case "skill_cha010_u_a2":
            case "skill_cha010_l_a2":
                temptype = EffectManager.TYPE.EF_15_ATTACK_04;
                break;
            case "skill_cha011_r_u1":
            case "skill_cha011_u_u1":
                temptype = EffectManager.TYPE.EF_18_ATTACK_01;
                break;
            case "skill_cha018_n_u1":
            case "skill_cha018_r_u1":
            case "skill_cha018_u_u1":
            case "skill_cha018_l_u1":
            case "skill_cha018_n_a1":
            case "skill_cha018_r_a1":
            case "skill_cha018_u_a1":
            case "skill_cha018_l_a1":
                temptype = EffectManager.TYPE.EF_18_ATTACK_03;
                break;
            case "skill_cha018_n_a2":
            case "skill_cha018_r_a2":
            case "skill_cha018_u_a2":
            case "skill_cha018_l_a2":
                temptype = EffectManager.TYPE.EF_18_ATTACK_04;
                break;
            default:
                break;
        }
        Debug.Log("buff_time_1      : " + tempEnemyNum);
        // The outer test picks the target enemy object and the inner test the source hero, so with
        // three of each the branches cover all nine pairs.
        if (tempEnemyNum == Constants.EnemyLocation_0)
        {
            if (SaveIndex == Constants.CharLocation_0)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), temptype);
            }
            else if (SaveIndex == Constants.CharLocation_1)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), temptype);
            }
            else if (SaveIndex == Constants.CharLocation_2)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), temptype);
            }
        }
        else if (tempEnemyNum == Constants.EnemyLocation_1)
        {
            if (SaveIndex == Constants.CharLocation_0)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), temptype);
            }
            else if (SaveIndex == Constants.CharLocation_1)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), temptype);
            }
            else if (SaveIndex == Constants.CharLocation_2)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), temptype);
            }
        } 
        else if (tempEnemyNum == Constants.EnemyLocation_2)
        {
            if (SaveIndex == Constants.CharLocation_0)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), temptype);
            }
            else if (SaveIndex == Constants.CharLocation_1)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), temptype);
            }
            else if (SaveIndex == Constants.CharLocation_2)
            {
                Singleton<EffectManager>.Instance.ShootEffect(
                    _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                    _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), temptype);
            }
        }
    }

    /// <summary>
    /// Shows the result of one hit on the enemy at tempEnemyNum: a bounce tween on the enemy, its
    /// HP bar, a damage label with (int)GetFinalDamage(), an optional plain projectile, and finally
    /// _gameSceneMgr.DamageLabel(). The number is read after DefdecreaseDamage has replaced
    /// NowFinalDmg, so it is the post-defense damage for this enemy.
    /// </summary>
    public void BattleEffect(int tempEnemyNum, 
                int Allattack = 0, bool skill = false, int conditidon = -1) {
        if (tempEnemyNum == Constants.EnemyLocation_0) {
            // TweenScale.Begin starts the enemy scaling toward 1; the fields after it set a
            // 1.1-to-1 bounce over 0.6 seconds with no delay.
            TweenScale ts0 = TweenScale.Begin(_gameSceneMgr._Enemy[Constants.EnemyPos_0], 0.6f, new Vector3(1f, 1f, 1f));
            ts0.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts0.to = new Vector3(1, 1, 1);
            ts0.duration = 0.6f;
            ts0.delay = 0;
            ts0.method = UITweener.Method.BounceIn;

            // The bar fill is current HP over the starting HP stored by EnemySetting. A hit that
            // takes HP below zero makes this ratio negative until a later attack loop floors HP at
            // 0.
            _gameSceneMgr._Enemy[Constants.EnemyPos_0]
                .transform.Find("Hp_Bottom").Find("Hp_Top")
                .GetComponent<UISprite>().fillAmount = c_BattleEnemy[tempEnemyNum].hp / FirstEnemyAvrg;
            // The label is switched on before its text is set; HideDamage and EnemyDieCheck turn
            // it off again.
            _gameSceneMgr._Enemy[Constants.EnemyPos_0]
                .transform.Find("Damage_Label").gameObject.SetActive(true);

            TweenScale ts1 = TweenScale.Begin(_gameSceneMgr._Enemy[Constants.EnemyPos_0].
                transform.Find("Damage_Label").gameObject, 0.6f, new Vector3(1f, 1f, 1f));
            ts0.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts0.to = new Vector3(1, 1, 1);
            ts0.duration = 0.6f;
            ts0.delay = 0;
            ts0.method = UITweener.Method.BounceIn;

            // (int) truncates toward zero, so 157.9 shows as 157.
            _gameSceneMgr._Enemy[Constants.EnemyPos_0]
                .transform.Find("Damage_Label").GetComponent<UILabel>().text
                = ((int)GetFinalDamage()).ToString();
            Debug.Log("(int)GetFinalDamage() = " + (int)GetFinalDamage());

            
            

            // Only a plain normal single-target hit shoots EF_03_ATTACK_NORMAL here. Area hits
            // pass Allattack 1 and get a splash from their caller. Skill hits pass skill true and
            // get their projectile from SkillBattleEffect.
            if(Allattack == 0 && conditidon == -1 && !skill)
            {
                if (SaveIndex == Constants.CharLocation_0)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
                else if (SaveIndex == Constants.CharLocation_1)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
                else if (SaveIndex == Constants.CharLocation_2)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
            }


            // Runs last, once the label is active and holds this hit's number.
            _gameSceneMgr.DamageLabel();
        }
        else if (tempEnemyNum == Constants.EnemyLocation_1) {
            // Same sequence for the enemy at EnemyLocation_1, with SecondEnemyAvrg as the bar
            // denominator.
            TweenScale ts0 = TweenScale.Begin(_gameSceneMgr._Enemy[Constants.EnemyPos_1], 0.6f, new Vector3(1f, 1f, 1f));
            ts0.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts0.to = new Vector3(1, 1, 1);
            ts0.duration = 0.6f;
            ts0.delay = 0;
            ts0.method = UITweener.Method.BounceIn;

            _gameSceneMgr._Enemy[Constants.EnemyPos_1]
                .transform.Find("Hp_Bottom").Find("Hp_Top")
                .GetComponent<UISprite>().fillAmount = c_BattleEnemy[tempEnemyNum].hp / SecondEnemyAvrg;
            _gameSceneMgr._Enemy[Constants.EnemyPos_1]
                .transform.Find("Damage_Label").gameObject.SetActive(true);

            TweenScale ts1 = TweenScale.Begin(_gameSceneMgr._Enemy[Constants.EnemyPos_1].
                transform.Find("Damage_Label").gameObject, 0.6f, new Vector3(1f, 1f, 1f));
            ts0.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts0.to = new Vector3(1, 1, 1);
            ts0.duration = 0.6f;
            ts0.delay = 0;
            ts0.method = UITweener.Method.BounceIn;

            _gameSceneMgr._Enemy[Constants.EnemyPos_1]
                .transform.Find("Damage_Label").GetComponent<UILabel>().text
                = ((int)GetFinalDamage()).ToString();


            if (Allattack == 0 && conditidon == -1 && !skill)
            {
                if (SaveIndex == Constants.CharLocation_0)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
                else if (SaveIndex == Constants.CharLocation_1)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
                else if (SaveIndex == Constants.CharLocation_2)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
            }
            

            _gameSceneMgr.DamageLabel();
        } 
        else if (tempEnemyNum == Constants.EnemyLocation_2) {
            // Same sequence for the enemy at EnemyLocation_2, with ThirdEnemyAvrg as the bar
            // denominator.
            TweenScale ts0 = TweenScale.Begin(_gameSceneMgr._Enemy[Constants.EnemyPos_2], 0.6f, new Vector3(1f, 1f, 1f));
            ts0.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts0.to = new Vector3(1, 1, 1);
            ts0.duration = 0.6f;
            ts0.delay = 0;
            ts0.method = UITweener.Method.BounceIn;

            _gameSceneMgr._Enemy[Constants.EnemyPos_2]
                .transform.Find("Hp_Bottom").Find("Hp_Top")
                .GetComponent<UISprite>().fillAmount = c_BattleEnemy[tempEnemyNum].hp / ThirdEnemyAvrg;
            _gameSceneMgr._Enemy[Constants.EnemyPos_2]
                .transform.Find("Damage_Label").gameObject.SetActive(true);

            TweenScale ts1 = TweenScale.Begin(_gameSceneMgr._Enemy[Constants.EnemyPos_2].
                transform.Find("Damage_Label").gameObject, 0.6f, new Vector3(1f, 1f, 1f));
            ts0.from = new Vector3(1.1f, 1.1f, 1.1f);
            ts0.to = new Vector3(1, 1, 1);
            ts0.duration = 0.6f;
            ts0.delay = 0;
            ts0.method = UITweener.Method.BounceIn;

            _gameSceneMgr._Enemy[Constants.EnemyPos_2]
                .transform.Find("Damage_Label").GetComponent<UILabel>().text
                = ((int)GetFinalDamage()).ToString();


            
            if (Allattack == 0 && conditidon == -1 && !skill)
            {
                if (SaveIndex == Constants.CharLocation_0)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
                else if (SaveIndex == Constants.CharLocation_1)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
                else if (SaveIndex == Constants.CharLocation_2)
                {
                    Singleton<EffectManager>.Instance.ShootEffect(
                        _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                        _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_NORMAL);
                }
            }
            

            _gameSceneMgr.DamageLabel();
        }
    }

    /// <summary>
    /// Shoots a status-effect projectile from the hero at SaveIndex to the enemy at EnemyIndex.
    /// Types 0 to 6 each select one EF_03_ATTACK_ variant (blood, poison, ice, fire, stun, fear,
    /// electric by the effect names). The source hero comes from SaveIndex.
    /// </summary>
    private void ConditionEffect(int type, int EnemyIndex, int CharIndex)
    {
        Debug.Log("ConditionSaveIndex == Constants.CharLocation_" + SaveIndex);
        // Only cases 0 to 6 exist, so a type of -1, which stands for no condition at the call
        // sites, or any value above 6 plays nothing.
        switch (type)
        {
            case 0:   // 피나옴 
                // Each case repeats the same choice: the outer test picks the target enemy object
                // and the inner test picks the source hero from SaveIndex.
                if(EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                } 
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                }
                else if(EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_BLOOD);
                    }
                }
                

                break;
            case 1:   // 독

                if (EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_POSION);
                    }
                }
                break;
            case 2:   // 냉기
                if (EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ICE);
                    }
                }
                break;
            case 3:   // 불
                if (EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FIRE);
                    }
                }
                break;
            case 4:   // 기절
                if (EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_STUN);
                    }
                }
                break;
            case 5:   // 공포
                if (EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_FEAR);
                    }
                }
                break;
            case 6:   // 전기
                if (EnemyIndex == Constants.EnemyLocation_0)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_1)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                }
                else if (EnemyIndex == Constants.EnemyLocation_2)
                {
                    if (SaveIndex == Constants.CharLocation_0)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                    else if (SaveIndex == Constants.CharLocation_1)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                    else if (SaveIndex == Constants.CharLocation_2)
                    {
                        Singleton<EffectManager>.Instance.ShootEffect(
                            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(),
                            _gameSceneMgr._Enemy[Constants.EnemyPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_03_ATTACK_ELECTRIC);
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Applies status type to the enemy script at index 0, 1 or 2, passing SaveIndex as the
    /// inflicting hero and conditionTime unchanged. A type of -1 falls through both switches and
    /// does nothing.
    /// </summary>
    public void EnemyCondition(int type, int index, int conditionTime = -1, int Allattack = 0) {

        // The projectile plays only for single-target use (Allattack 0). The area caller passes 1
        // because it plays one splash for the whole group instead.
        if (Allattack == 0)
        {
            ConditionEffect(type, index, SaveIndex);
        }

        switch (type) {
            case 0:   // 출혈
                // index is compared with the literals 0, 1 and 2, which match the raw loop index
                // the attack loops pass in, not a Constants.EnemyLocation value.
                if (index == 0) {
                _gameSceneMgr.EnemyScript_0.Hemorrhage(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.Hemorrhage(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.Hemorrhage(SaveIndex, conditionTime);
                }
                break;
            case 1:   // 독
                if (index == 0) {
                    _gameSceneMgr.EnemyScript_0.Poison(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.Poison(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.Poison(SaveIndex, conditionTime);
                }
                break;
            case 2:   // 냉기
                if (index == 0) {
                _gameSceneMgr.EnemyScript_0.Freezing(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.Freezing(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.Freezing(SaveIndex, conditionTime);
                }
                break;
            case 3:   // 화상
                if (index == 0) {
                _gameSceneMgr.EnemyScript_0.Burns(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.Burns(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.Burns(SaveIndex, conditionTime);
                }
                break;
            case 4:   // 기절
                if (index == 0) {
                _gameSceneMgr.EnemyScript_0.Stun(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.Stun(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.Stun(SaveIndex, conditionTime);
                }
                break;
            case 5:   // 공포
                if (index == 0) {
                _gameSceneMgr.EnemyScript_0.Fear(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.Fear(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.Fear(SaveIndex, conditionTime);
                }
                break;  
            case 6:   // 전기
                if (index == 0) {
                _gameSceneMgr.EnemyScript_0.ElectricShock(SaveIndex, conditionTime);
                } else if (index == 1) {
                _gameSceneMgr.EnemyScript_1.ElectricShock(SaveIndex, conditionTime);
                } else if (index == 2) {
                _gameSceneMgr.EnemyScript_2.ElectricShock(SaveIndex, conditionTime);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Spends the stored skill amount on enemies with the same three shapes as BattleStart: 0 hits
    /// the first living enemy from the front, 1 hits every living enemy, 2 hits the first living
    /// enemy from the back. It adds the skill projectile and an optional status condition with its
    /// duration. Unlike BattleStart, it does not call setAccDmg, so skill damage stays out of the
    /// accumulated damage totals. Any other type does nothing, sounds included.
    /// </summary>
    public void SkillDealStart(int ChaSkillAttackType, int condition = -1, int conditionTime = -1) {
        if (ChaSkillAttackType == 0) {
            // 단일 공격기
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_attack", false);
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_damage", false);
            // Walks 0..2 and stops at the first enemy with HP above 0. If all three are dead, only
            // the sounds play.
            for (int i = 0; i < 3; i++) {
                Debug.Log("c_BattleEnemy[i].hp = " + c_BattleEnemy[i].hp);
                // Dead slots met before the first living enemy are floored to 0, which also clears
                // negative HP left by an earlier hit.
                if (c_BattleEnemy[i].hp <= 0) {
                    c_BattleEnemy[i].hp = 0;
                } else {
                    // GetFinalDamage is truncated to int before defense. DefdecreaseDamage then
                    // overwrites NowFinalDmg with the reduced figure, and BattleEffect shows that
                    // figure.
                    c_BattleEnemy[i].hp = c_BattleEnemy[i].hp - DefdecreaseDamage(i, (int)GetFinalDamage());
                    BattleEffect(i, 0, true, condition);

                    Debug.Log("!!!!!!!      : " + i + " : " + SaveSkillName);
                    // The skill projectile is shot here; BattleEffect skipped its plain one
                    // because skill is true.
                    SkillBattleEffect(i, SaveSkillName);

                    // The condition goes only to the enemy actually hit; with condition -1 this
                    // call does nothing.
                    EnemyCondition(condition, i, conditionTime);
                    break;
                }
            }


        } else if (ChaSkillAttackType == 1) {
            // 광역 공격기
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_all_hit", false);
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_damage", false);
            // Captured once because each DefdecreaseDamage call overwrites NowFinalDmg. Example:
            // 1000 against enemies with Def 350 and Def 0 gives 500 and 1000. Reading
            // GetFinalDamage inside the loop would give the second enemy 500 instead.
            int AllDmg = (int)GetFinalDamage();
            for (int i = 0; i < 3; i++) {
                if (c_BattleEnemy[i].hp <= 0) {
                    c_BattleEnemy[i].hp = 0;
                } else {
                    // Each enemy's reduction starts from the same AllDmg, and the label for each
                    // enemy shows its own reduced value.
                    c_BattleEnemy[i].hp = c_BattleEnemy[i].hp - DefdecreaseDamage(i, AllDmg);
                    BattleEffect(i, 1, true, condition);

                    SkillBattleEffect(i, SaveSkillName);


                    // Allattack 1 suppresses each enemy's condition projectile, but each enemy
                    // script still receives the condition; the splash after the loop stands in for
                    // the projectiles.
                    EnemyCondition(condition, i, conditionTime, 1);
                }
            }
            // The splash and camera shake run even if every enemy was already dead.
            if (condition == -1)
            {
                Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_NORMAL);
                _gameSceneMgr.cameraShake.CameraShake(CameraShakeManager.KIND.SPLASY_HIT1);
            }
            else
            {
                // With a condition, the shake comes first and the splash variant follows the
                // condition. A value outside 0..6 shakes the camera without a splash.
                _gameSceneMgr.cameraShake.CameraShake(CameraShakeManager.KIND.SPLASY_HIT1);
                switch (condition)
                {
                    case 0:   // 출혈
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_BLOOD);
                        break;
                    case 1:   // 독
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_POSION);
                        break;
                    case 2:   // 냉기
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_ICE);
                        break;
                    case 3:   // 화상
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_FIRE);
                        break;
                    case 4:   // 기절
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_STUN);
                        break;
                    case 5:   // 공포
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_FEAR);
                        break;
                    case 6:   // 전기
                        Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_ELECTRIC);
                        break;
                }
            }


        } else if (ChaSkillAttackType == 2) {
            // 뒤에부터 딜이 들어감3
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_attack", false);
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_damage", false);
            // Back-first shape: walks from index 2 down to 0 and hits the first living enemy, so
            // the rear enemy takes the hit while it lives.
            for (int i = 2; i > -1; i--) {
                if (c_BattleEnemy[i].hp <= 0) {
                    c_BattleEnemy[i].hp = 0;
                } else {
                    c_BattleEnemy[i].hp = c_BattleEnemy[i].hp - DefdecreaseDamage(i, (int)GetFinalDamage());
                    BattleEffect(i, 0, true, condition);
                    SkillBattleEffect(i, SaveSkillName);
                    EnemyCondition(condition, i, conditionTime);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hides each present enemy whose HP is &lt;= 0 and turns off its damage label. Records are
    /// left as they are, so HP stays at or below 0 and the attack loops keep skipping those slots.
    /// </summary>
    public void EnemyDieCheck()
    {
        // The activeSelf test keeps an already hidden enemy from being processed again, and the
        // position test keeps an empty slot's _Enemy entry from being read.
        if (Constants.EnemyPos_0 >= 0 &&
            _gameSceneMgr._Enemy[Constants.EnemyPos_0].gameObject.activeSelf == true &&
            c_BattleEnemy[Constants.EnemyLocation_0].hp <= 0) {
            _gameSceneMgr._Enemy[Constants.EnemyPos_0].SetActive(false);
            _gameSceneMgr._Enemy[Constants.EnemyPos_0]
               .transform.Find("Damage_Label").gameObject.SetActive(false);
        }

        if (Constants.EnemyPos_1 >= 0 &&
            _gameSceneMgr._Enemy[Constants.EnemyPos_1].gameObject.activeSelf == true &&
            c_BattleEnemy[Constants.EnemyLocation_1].hp <= 0)
        {
            _gameSceneMgr._Enemy[Constants.EnemyPos_1].SetActive(false); 
            _gameSceneMgr._Enemy[Constants.EnemyPos_1]
               .transform.Find("Damage_Label").gameObject.SetActive(false);
        }

        if (Constants.EnemyPos_2 >= 0 &&
            _gameSceneMgr._Enemy[Constants.EnemyPos_2].gameObject.activeSelf == true &&
            c_BattleEnemy[Constants.EnemyLocation_2].hp <= 0)
        {
            _gameSceneMgr._Enemy[Constants.EnemyPos_2].SetActive(false); 
            _gameSceneMgr._Enemy[Constants.EnemyPos_2]
               .transform.Find("Damage_Label").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Converts Def into a percent reduction, sol = Def / (350 + Def) * 100, and keeps (100 - sol)
    /// percent, truncated to int. Example: Def 350 gives sol 50, so 1000 becomes 500, and Def 0
    /// keeps all of it. For positive Def the reduction approaches but never reaches 100 percent.
    /// The result is also written to NowFinalDmg, which later GetFinalDamage readers rely on.
    /// </summary>
    private int DefdecreaseDamage(int index, float damage) {
        // Def is an int, so the 350f literal makes the division fractional; in ints, Def / (350 +
        // Def) would be 0 for any positive Def.
        float sol = c_BattleEnemy[index].Def / (350f + c_BattleEnemy[index].Def) * 100;
        // (int) truncates. Example: 1000 against Def 100 gives sol 22.22, and 1000 * 0.7778 =
        // 777.8 is stored as 777.
        int Finaldamage = (int)(damage * ((100 - sol) * 0.01f));
        // Writing NowFinalDmg here lets callers read the reduced figure through GetFinalDamage;
        // the area loops save the pre-defense amount first for that reason.
        NowFinalDmg = Finaldamage;
        return (int)NowFinalDmg;
    }

    /// <summary>
    /// Spends the stored normal-attack amount on enemies using the attack type of combo step
    /// DisableCnt. Each hit is reduced by that enemy's defense, added to the hero's damage total
    /// with setAccDmg, and shown by BattleEffect. A step outside 1..3, or a type outside 0..2,
    /// changes nothing.
    /// </summary>
    private void BattleStart(int Charnum, int DisableCnt) {
        int ChaNomalAtkType = -1;
        int ChaSkillAttackType = -1;
        // Only DisableCnt 1 to 3 picks a type; anything else leaves -1, and the method ends
        // without effect.
        if (DisableCnt == 1) {
            ChaNomalAtkType = c_BattleCharacter[Charnum].NomalAtk1Type;
        } else if (DisableCnt == 2) {
            ChaNomalAtkType = c_BattleCharacter[Charnum].NomalAtk2Type;
        } else if (DisableCnt == 3) {
            ChaNomalAtkType = c_BattleCharacter[Charnum].NomalAtk3Type;
        }

     
        // Single-target shape: the sounds play first, then the first living enemy from index 0 is
        // hit.
        if (ChaNomalAtkType == 0) {
            // 단일 공격기
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_attack", false);
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_damage", false);
            // Stops at the first enemy with HP above 0, flooring dead ones to 0 on the way. If all
            // are dead, nothing is hit and nothing is added to the total.
            for (int i = 0; i < 3; i++) {
                if (c_BattleEnemy[i].hp <= 0) {
                    c_BattleEnemy[i].hp = 0;
                } else {
                    // After this line NowFinalDmg holds the reduced figure, so setAccDmg and
                    // BattleEffect below both use post-defense damage.
                    c_BattleEnemy[i].hp = c_BattleEnemy[i].hp - DefdecreaseDamage(i, (int)GetFinalDamage());
                    // Adds the post-defense figure, so the accumulated totals count damage after
                    // each enemy's defense.
                    setAccDmg(Charnum, (int)GetFinalDamage());
                    BattleEffect(i);
                    break;
                }
            }
        } else if (ChaNomalAtkType == 1) {
            // 광역 공격기
            int AllDmg = (int)GetFinalDamage();
            for (int i = 0; i < 3; i++) {
                if (c_BattleEnemy[i].hp <= 0) {
                    c_BattleEnemy[i].hp = 0;
                } else {
                    c_BattleEnemy[i].hp = c_BattleEnemy[i].hp - DefdecreaseDamage(i, AllDmg);
                    setAccDmg(Charnum, (int)GetFinalDamage());
                    // Allattack 1 keeps BattleEffect from shooting a projectile per enemy; the
                    // splash and shake after the loop cover the whole group.
                    BattleEffect(i, 1);
                }
            }
            // For the area shape the sounds come after the loop, whereas the single-target shapes
            // play them before.
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_all_hit", false);
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_damage", false);
            _gameSceneMgr.cameraShake.CameraShake(CameraShakeManager.KIND.SPLASY_HIT1);
            Singleton<EffectManager>.Instance.HoldEffect(_gameSceneMgr._EnemySplashtras, EffectManager.TYPE.EF_04_SPLASH_NORMAL);
        } else if (ChaNomalAtkType == 2) {
            // 뒤에부터 딜이 들어감3
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_character_attack", false);
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlaySFX("sound_monster_damage", false);
            // Back-first shape: walks from index 2 down to 0, so the rear enemy takes the hit
            // while it lives.
            for (int i = 2; i > -1; i--) {
                if (c_BattleEnemy[i].hp <= 0) {
                    c_BattleEnemy[i].hp = 0;
                } else {
                    c_BattleEnemy[i].hp = c_BattleEnemy[i].hp - DefdecreaseDamage(i, (int)GetFinalDamage());
                    setAccDmg(Charnum, (int)GetFinalDamage());
                    BattleEffect(i);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Adds post-defense damage to the running total for the attacker's slot; an unknown slot adds
    /// nothing. The totals start at 0 with the component, and no method in this class resets them.
    /// </summary>
    private void setAccDmg(int num, float Dmg) 
    {
        if (num == Constants.CharLocation_0) {
            L_AccureDmg += Dmg;
        } else if (num == Constants.CharLocation_1) {
            C_AccureDmg += Dmg;
        } else if (num == Constants.CharLocation_2) {
            R_AccureDmg += Dmg;
        }
    }

    /// <summary>
    /// Stores the amount for the rest of the action and records num as SaveIndex. With bNomalSave
    /// false and num a valid slot, the amount is first multiplied by a random factor between that
    /// hero's weapon w_minAtk and w_maxAtk; with true, it is stored as given. Example: 200 with min
    /// 0.9 and max 1.1 stores something from 180 to 220. A num matching no slot, including the
    /// default -1, stores Dmg unscaled and sets SaveIndex to -1.
    /// </summary>
    private void SetFinalDamage(int num = -1, float Dmg = 0, bool bNomalSave = false)
    {
        if (bNomalSave == false)
        {
            if (num == Constants.CharLocation_0)
            {
                Debug.Log("무기의 min = " + _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_0].w_minAtk);   
                Debug.Log("무기의 max = " + _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_0].w_maxAtk);
                // Only the three valid slots get the roll, and each reads its own hero's weapon
                // from c_CharacterEquip at the matching CharPos.
                Dmg *= minmaxDamage(
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_0].w_minAtk,
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_0].w_maxAtk);

                // This log calls minmaxDamage again, so the logged random value is a separate draw
                // from the one applied above.
                Debug.Log("무기의 min max 랜덤 = " + minmaxDamage(
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_0].w_minAtk,
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_0].w_maxAtk));
            }
            else if (num == Constants.CharLocation_1)
            {
                Dmg *= minmaxDamage(
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_1].w_minAtk,
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_1].w_maxAtk);
            }
            else if (num == Constants.CharLocation_2)
            {
                Dmg *= minmaxDamage(
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_2].w_minAtk,
                    _gameSceneMgr.characterMgr.c_CharacterEquip[Constants.CharPos_2].w_maxAtk);
            }
        }
        
        // SaveIndex is written even when the amount was not rolled, so the bNomalSave path in
        // UseSkill also marks the caster.
        SaveIndex = num;
        NowFinalDmg = Dmg;

    }

    /// <summary>
    /// Unity's float Random.Range includes both ends, so min 1 and max 1 always return 1 and a
    /// weapon with equal bounds gives no spread.
    /// </summary>
    private float minmaxDamage(float min, float max) {
        float Dmg = Random.Range(min, max);
        return Dmg;
    }
    /// <summary>
    /// Returns whatever was written last, by SetFinalDamage or DefdecreaseDamage, so its meaning
    /// depends on where in an action it is called.
    /// </summary>
    public float GetFinalDamage()
    {
        return NowFinalDmg;
    }

    /// <summary>
    /// Running totals from setAccDmg for the three slots; skill hits from SkillDealStart are not
    /// included.
    /// </summary>
    public float GetLAccureDamage()
    {
        return L_AccureDmg;
    }
    public float GetCAccureDamage()
    {
        return C_AccureDmg;
    }
    public float GetRAccureDamage()
    {
        return R_AccureDmg;
    }

    private float L_AccureDmg;
    private float C_AccureDmg;
    private float R_AccureDmg;


    /// <summary>
    /// Public totals with getters below; no method in this class writes them, so they change only
    /// from outside.
    /// </summary>
    public float L_AccureTaking;
    public float C_AccureTaking;
    public float R_AccureTaking;

    public float GetLAccureTanking()
    {
        return L_AccureTaking;
    }

    public float GetCAccureTanking()
    {
        return C_AccureTaking;
    }

    public float GetRAccureTanking()
    {
        return R_AccureTaking;
    }


    //채력회복 함수
    public void L_HPrecovery()
    {
        // Heals the first slot by the stored amount, caps it at c_Character hp, updates the bar
        // and plays the heal effect chosen by SkillEffectType. The amount is GetFinalDamage, so
        // the caller must have stored it first, as UseSkill does before SkillSelect. Example: hp
        // 600, amount 250 and cap 800 give 800, and the bar shows 800 / FirstCharAvrg.
        Debug.Log("힐량 = " + GetFinalDamage());
        _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_0].hp += GetFinalDamage();
        // The cap is the character manager's hp, not FirstCharAvrg. After an HP buff, a heal can
        // therefore go past the starting HP: start 1000, buffed cap 1200, healed to 1200, bar fill
        // 1.2.
        if (_gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp <=
            _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_0].hp) {
            _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_0].hp =
                _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp;
        }
        _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Hp").GetComponent<UISprite>().fillAmount //Hp게이지 찬 것 = c_battlechar.hp/ char.hp
            = _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_0].hp / _gameSceneMgr.battleMgr.FirstCharAvrg;
        // Only 0 and 1 have an effect; the heal above has already been applied whatever the value.
        if (SkillEffectType == 0) {
            Singleton<EffectManager>.Instance.HoldEffect(
            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_02_HEAL);
        } else if (SkillEffectType == 1) {
            Singleton<EffectManager>.Instance.HoldEffect(
            _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_14_SHEAL);
        }


    }

    public void C_HPrecovery()
    {
        // Same heal for the CharLocation_1 slot, with SecondCharAvrg as the bar denominator. The
        // extra logs print HP before and after the addition, the second one before the cap
        // applies.
        Debug.Log("센터 캐릭에게 들어간 힐량 = " + GetFinalDamage());
        Debug.Log(_gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].name + " 의 회복전 체력 = " + _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].hp);
        _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].hp += GetFinalDamage();
        Debug.Log(_gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].name + " 의 회복후 체력 = " + _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].hp);
        if (_gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp <= _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].hp) {
            _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].hp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp;
        }
        _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount
            = _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_1].hp / _gameSceneMgr.battleMgr.SecondCharAvrg;
        if (SkillEffectType == 0) {
            Singleton<EffectManager>.Instance.HoldEffect(
            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_02_HEAL);
        } else if (SkillEffectType == 1) {
            Singleton<EffectManager>.Instance.HoldEffect(
            _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_14_SHEAL);
        }


    }

    public void R_HPrecovery()
    {
        // Same heal for the CharLocation_2 slot, with ThirdCharAvrg as the bar denominator.
        Debug.Log("힐량 = " + GetFinalDamage());
        _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_2].hp += GetFinalDamage();
        if(_gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp <= _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_2].hp)
        {
            _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_2].hp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp; 
        }
        _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount
            = _gameSceneMgr.battleMgr.c_BattleCharacter[Constants.CharLocation_2].hp / _gameSceneMgr.battleMgr.ThirdCharAvrg;
        if (SkillEffectType == 0) {
            Singleton<EffectManager>.Instance.HoldEffect(
            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_02_HEAL);
        } else if (SkillEffectType == 1) {
            Singleton<EffectManager>.Instance.HoldEffect(
            _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_14_SHEAL);
        }

    }

    /// <summary>
    /// Heals every present, active hero by the same stored amount. The heals read GetFinalDamage
    /// without changing it, so each hero receives the full amount, for example 150 each for three
    /// heroes.
    /// </summary>
    public void MultiHeal()
    {
        if (Constants.CharPos_0 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_0].gameObject.activeSelf == true)
        {
            L_HPrecovery();
        }

        if (Constants.CharPos_1 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_1].gameObject.activeSelf == true)
        {
            C_HPrecovery();
        }

        if (Constants.CharPos_2 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_2].gameObject.activeSelf == true)
        {
            R_HPrecovery();
        }
    }


    /// <summary>
    /// Heals one hero, chosen by comparing HP bar fills; a missing or inactive hero counts as 0,
    /// and a fill of exactly 0 is passed over where a live fill exists. In the cases traced, it
    /// picks the lowest non-zero fill: fills 0.5, 0.3, 0.8 heal the second slot; 0.2, 0.6, 0.4 heal
    /// the first; 0, 0.6, 0.4 heal the third. A three-way tie of 0.5 heals the first.
    /// </summary>
    public void LowhpPlayerHeal() {

        float oneHp = 0;
        float twoHp = 0;
        float thrHp = 0;

        if (Constants.CharPos_0 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_0].gameObject.activeSelf == true) {
            // Reads the bar rather than hp, so heroes are compared by fraction of starting HP: 300
            // of 1000 (0.3) counts as lower than 400 of 800 (0.5).
            oneHp = _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Hp").GetComponent<UISprite>().fillAmount;
        }
        if (Constants.CharPos_1 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_1].gameObject.activeSelf == true) {
            twoHp = _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount;
        }
        if (Constants.CharPos_2 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_2].gameObject.activeSelf == true) {
            thrHp = _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount;
        }


        // First branch: the first slot is above the second, so the first is ruled out and the
        // lower of the second and third is healed. When the second reads 0, the third is healed.
        if (CheckHp(oneHp, twoHp)) {
            // Equals(0) resolves to float.Equals(float), an exact comparison with 0f, so a fill of
            // 0.0001 counts as present.
            if (!oneHp.Equals(0) || !twoHp.Equals(0)) {
                if (CheckHp(twoHp, thrHp)) {
                    if (thrHp.Equals(0)) {
                        C_HPrecovery();
                    } else {
                        R_HPrecovery();
                    }
                } else {
                    if (twoHp.Equals(0)) {
                        R_HPrecovery();
                    } else {
                        C_HPrecovery();
                    }
                }

                // Returns so no later branch heals a second hero.
                return;
            }
        }

        // Reached when the first slot is not above the second. This block decides between the
        // first and third, and compares the third with the second when the first reads 0.
        if (!oneHp.Equals(0) || !thrHp.Equals(0)) {
            // Here the first fill is not above the second. If it is also above the third, the
            // third is the lowest, unless it reads 0, in which case the first is healed.
            if (CheckHp(oneHp, thrHp)) {
                if (thrHp.Equals(0)) {
                    L_HPrecovery();
                } else {
                    R_HPrecovery();
                }
            } else {
                // The first is not above either other slot; with a non-zero fill it is the lowest
                // and is healed.
                if (!oneHp.Equals(0)) {
                    L_HPrecovery();
                } else {
                    if (CheckHp(thrHp, twoHp)) {
                        if (twoHp.Equals(0)) {
                            R_HPrecovery();
                        } else {
                            C_HPrecovery();
                        }
                    } else {
                        R_HPrecovery();
                    }
                }
            }
            return;
        }
        // Only the second slot has a non-zero fill at this point, so it is healed; with all three
        // at 0, nobody is.
        if (!twoHp.Equals(0)) {
            C_HPrecovery();
        }



    }
    //체력 비교 2개의 체력을 비교해서 bool값을 반환하는 간단한 함수 1이 크면 true 2가 크면 false
    private bool CheckHp(float one, float two)
    {
        // Strict comparison: equal values return false, which sends ties in LowhpPlayerHeal to the
        // later branch.
        if (one > two)
            return true;
        else
            return false;
    }

    //전체 캐릭 궁게이지 상승 스킬
    public void AllCharExGuageAdd(int AddGuage) {

        // Adds AddGuage to the fever gauge of each present, active hero, plays the green buff
        // effect and refreshes the bar, which may arm that hero's ex skill. Example: gauges 80 and
        // 30 plus 20 become 100 and 50; the first arms and the second does not.
        if (Constants.CharPos_0 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_0].gameObject.activeSelf == true) {
            c_BattleCharacter[Constants.CharLocation_0].FeverGauge =
                c_BattleCharacter[Constants.CharLocation_0].FeverGauge + AddGuage;
            Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            RefreshFeverGauge(Constants.CharLocation_0);
        }
        if (Constants.CharPos_1 > 0 &&
            _gameSceneMgr._Character[Constants.CharPos_1].gameObject.activeSelf == true) {
            c_BattleCharacter[Constants.CharLocation_1].FeverGauge =
                c_BattleCharacter[Constants.CharLocation_1].FeverGauge + AddGuage;
            Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            RefreshFeverGauge(Constants.CharLocation_1);
        }
        if (Constants.CharPos_2 > 0 &&
            _gameSceneMgr._Character[Constants.CharPos_2].gameObject.activeSelf == true) {
            c_BattleCharacter[Constants.CharLocation_2].FeverGauge =
                c_BattleCharacter[Constants.CharLocation_2].FeverGauge + AddGuage;
            Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            RefreshFeverGauge(Constants.CharLocation_2);
        }

    }

    //자가회복
    public void SelfHeal()
    {
        // Heals only the hero at SaveIndex, the one whose action last went through SetFinalDamage,
        // by the stored GetFinalDamage amount.
        float oneHp = 0;
        float twoHp = 0;
        float thrHp = 0;

        if (Constants.CharPos_0 >= 0 &&
            _gameSceneMgr._Character[Constants.CharPos_0].gameObject.activeSelf == true) {
            oneHp = _gameSceneMgr._Character[Constants.CharPos_0].transform.Find("Hp").GetComponent<UISprite>().fillAmount;
        }
        if (Constants.CharPos_1 > 0 &&
            _gameSceneMgr._Character[Constants.CharPos_1].gameObject.activeSelf == true) {
            twoHp = _gameSceneMgr._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount;
        }
        if (Constants.CharPos_2 > 0 &&
            _gameSceneMgr._Character[Constants.CharPos_2].gameObject.activeSelf == true) {
            thrHp = _gameSceneMgr._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount;
        }


        // A fill above 0 is required, so a caster whose bar is empty or who is absent is not
        // healed; a SaveIndex matching no slot heals nobody.
        if (SaveIndex == Constants.CharLocation_0 && oneHp > 0) {
            L_HPrecovery();
        } else if (SaveIndex == Constants.CharLocation_1 && twoHp > 0) {
            C_HPrecovery();
        } else if (SaveIndex == Constants.CharLocation_2 && thrHp > 0) {
            R_HPrecovery();
        }
    }

    //싱글버프 함수
    public void SoloBuff(int type, int buffValue, int buffTime, int exCheck = 0)
    {
        // Buffs the hero at SaveIndex. It plays the effect for a skill (exCheck 0) or an ex skill
        // (exCheck 1), changes one stat chosen by type, then passes the slot and buffTime to the
        // matching buffEnd method on the scene manager. buffValue is a percent divided by 100f, so
        // 15 means +15 percent.
        if (exCheck == 0) {
            if (SaveIndex == Constants.CharLocation_0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_13_SBUFF);
            } else if (SaveIndex == Constants.CharLocation_1) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_13_SBUFF);
            } else if (SaveIndex == Constants.CharLocation_2) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_13_SBUFF);
            }
        } else if (exCheck == 1) {
            // 궁버프 
            if (SaveIndex == Constants.CharLocation_0) {
                Debug.Log("일반 버프 들어왔다");
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            } else if (SaveIndex == Constants.CharLocation_1) {
                Debug.Log("일반 버프 들어왔다");
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            } else if (SaveIndex == Constants.CharLocation_2) {
                Debug.Log("일반 버프 들어왔다");
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            }
        }

        // Types 0 to 8 are handled; any other value plays the effect above, changes nothing and
        // calls no end method.
        switch (type)
        {
            //공격력 증가
            case 0:
                // Example: str 200 with buffValue 15 gives atk 230, replacing whatever atk held,
                // even a value built from a different stat.
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].str > 0) {
                    // The value is always rebuilt from the base stat, so buffs of this kind do
                    // not stack.
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].str + c_BattleCharacter[SaveIndex].str * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].str + c_BattleCharacter[SaveIndex].str * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].str + c_BattleCharacter[SaveIndex].str * (buffValue / 100f);
                }
                // Called whether or not a branch above matched, with SaveIndex as the slot and
                // buffTime unchanged.
                _gameSceneMgr.strbuffEnd(
                    SaveIndex, buffTime);
                break;

            case 1:
                // The dex version rebuilds atk from dex even for a hero whose MainStat chose str
                // or intel. Example: dex 50 at buffValue 20 sets atk to 60 whatever it was before.
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].dex > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].dex + c_BattleCharacter[SaveIndex].dex * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].dex > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].dex + c_BattleCharacter[SaveIndex].dex * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].dex > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].dex + c_BattleCharacter[SaveIndex].dex * (buffValue / 100f);
                }
                _gameSceneMgr.dexbuffEnd(
                    SaveIndex, buffTime);
                break;
            case 2:
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].intel > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].intel + c_BattleCharacter[SaveIndex].intel * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].intel > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].intel + c_BattleCharacter[SaveIndex].intel * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].intel > 0) {
                    c_BattleCharacter[SaveIndex].atk =
                        c_BattleCharacter[SaveIndex].intel + c_BattleCharacter[SaveIndex].intel * (buffValue / 100f);
                }
                _gameSceneMgr.intelbuffEnd(
                    SaveIndex, buffTime);
                break;
            //체력증가
            case 3:
                // The HP buff raises the character manager's hp, which is the heal cap in the
                // HPrecovery methods, and leaves battle hp alone. Unlike the attack buffs, it
                // builds on the current value: two 10 percent buffs turn 1000 into 1100 and then
                // 1210.
                float myHp = 0;
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp > 0) {
                    myHp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp;
                    _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp =
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp +
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp > 0) {
                    myHp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp;
                    _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp =
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp +
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp > 0) {
                    myHp = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp;
                    _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp =
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp +
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp * (buffValue / 100f);
                }

                // myHp carries the pre-buff value to hpbuffEnd; it is 0 when no branch matched.
                _gameSceneMgr.hpbuffEnd(
                    SaveIndex, buffTime, myHp);

                break;
            case 4:
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].def > 0) {
                    // Defense builds on its current battle value, so repeated buffs compound: def
                    // 50 at 20 percent becomes 60, then 72.
                    c_BattleCharacter[SaveIndex].def =
                        c_BattleCharacter[SaveIndex].def + c_BattleCharacter[SaveIndex].def * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                    c_BattleCharacter[SaveIndex].def =
                        c_BattleCharacter[SaveIndex].def + c_BattleCharacter[SaveIndex].def * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                    c_BattleCharacter[SaveIndex].def =
                        c_BattleCharacter[SaveIndex].def + c_BattleCharacter[SaveIndex].def * (buffValue / 100f);
                }
                _gameSceneMgr.defbuffEnd(
                    SaveIndex, buffTime);
                break;
            //회피
            case 5:
                // Evade compounds the same way: 10 at 50 percent becomes 15, then 22.5.
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].evade > 0) {
                    c_BattleCharacter[SaveIndex].evade =
                        c_BattleCharacter[SaveIndex].evade + c_BattleCharacter[SaveIndex].evade * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                    c_BattleCharacter[SaveIndex].evade =
                        c_BattleCharacter[SaveIndex].evade + c_BattleCharacter[SaveIndex].evade * (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                    c_BattleCharacter[SaveIndex].evade =
                        c_BattleCharacter[SaveIndex].evade + c_BattleCharacter[SaveIndex].evade * (buffValue / 100f);
                }
                _gameSceneMgr.evadebuffEnd(
                    SaveIndex, buffTime);
                break;
            // 모자
            case 6:
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hat > 0) {
                    c_BattleCharacter[SaveIndex].hat =
                        c_BattleCharacter[SaveIndex].hat + c_BattleCharacter[SaveIndex].hat *
                        (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                    c_BattleCharacter[SaveIndex].hat =
                        c_BattleCharacter[SaveIndex].hat + c_BattleCharacter[SaveIndex].hat *
                        (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                    c_BattleCharacter[SaveIndex].hat =
                        c_BattleCharacter[SaveIndex].hat + c_BattleCharacter[SaveIndex].hat *
                        (buffValue / 100f);
                }
                _gameSceneMgr.hatbuffEnd(
                    SaveIndex, buffTime);
                break;
            //명중
            case 7:
                // Raising accuracy loosens the hit check in shortCharAttack, which lands while
                // enemy dodge minus accuracy stays under 100. Example: accuracy 20 at 50 percent
                // becomes 30.
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].accuracy > 0) {
                    c_BattleCharacter[SaveIndex].accuracy =
                        c_BattleCharacter[SaveIndex].accuracy + c_BattleCharacter[SaveIndex].accuracy *
                        (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                    c_BattleCharacter[SaveIndex].accuracy =
                        c_BattleCharacter[SaveIndex].accuracy + c_BattleCharacter[SaveIndex].accuracy *
                        (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                    c_BattleCharacter[SaveIndex].accuracy =
                        c_BattleCharacter[SaveIndex].accuracy + c_BattleCharacter[SaveIndex].accuracy *
                        (buffValue / 100f);
                }
                _gameSceneMgr.accbuffEnd(
                    SaveIndex, buffTime);
                break;
            //치명
            case 8:
                // cri is copied and buffed, but no damage path in this class reads it.
                if (SaveIndex == Constants.CharLocation_0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].cri > 0) {
                    c_BattleCharacter[SaveIndex].cri =
                        c_BattleCharacter[SaveIndex].cri + c_BattleCharacter[SaveIndex].cri *
                        (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                    c_BattleCharacter[SaveIndex].cri =
                        c_BattleCharacter[SaveIndex].cri + c_BattleCharacter[SaveIndex].cri *
                        (buffValue / 100f);
                } else if (SaveIndex == Constants.CharLocation_2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                    c_BattleCharacter[SaveIndex].cri =
                        c_BattleCharacter[SaveIndex].cri + c_BattleCharacter[SaveIndex].cri *
                        (buffValue / 100f);
                }
                _gameSceneMgr.cribuffEnd(
                    SaveIndex, buffTime);
                break;
        }
    }
    // Each end handler restores one hero, so a party-wide buff is ended for every hero in the party.
    private void AllBuffEnd(System.Action<int, int> buffEnd, int buffTime) {
        // A slot whose position is negative is skipped. The handler receives the loop index i as
        // its slot, the same value AllBuff uses to index c_BattleCharacter.
        int[] pos = { Constants.CharPos_0, Constants.CharPos_1, Constants.CharPos_2 };
        for (int i = 0; i < 3; i++)
            if (pos[i] >= 0) buffEnd(i, buffTime);
    }
    //전체버프 함수
    public void AllBuff(int type, int buffValue, int buffTime, int exCheck = 0)
    {
        // Party-wide form of SoloBuff. It plays a dark green effect for a skill or a green one for
        // an ex skill on present heroes and applies the chosen stat change per slot with the same
        // formulas. It then ends the buff through AllBuffEnd, or through AllhpbuffEnd for HP. It
        // does not depend on SaveIndex.
        if (exCheck == 0) {
            if (Constants.CharPos_0 >= 0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_DARKGREEN);
            }
            if (Constants.CharPos_1 > 0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_DARKGREEN);
            }
            if (Constants.CharPos_2 > 0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_DARKGREEN);
            }
        } else if (exCheck == 1) {
            // 궁버프 
            if (Constants.CharPos_0 >= 0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            }
            if (Constants.CharPos_1 > 0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            }
            if (Constants.CharPos_2 > 0) {
                Singleton<EffectManager>.Instance.HoldEffect(
              _gameSceneMgr._Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_01_BUFF_GREEN);
            }
        }

        // Type values 0 to 8 match the same stats as in SoloBuff; any other type plays the effects
        // and changes nothing.
        switch (type) {
            //공격력 증가
            case 0:
                // The i == k tests make each pass handle one slot, so the loop amounts to handling
                // the three slots in turn, with c_BattleCharacter indexed by i.
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].str > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].str + c_BattleCharacter[i].str * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].str + c_BattleCharacter[i].str * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].str + c_BattleCharacter[i].str * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.strbuffEnd, buffTime);
                break;

            case 1:
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].dex > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].dex + c_BattleCharacter[i].dex * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].dex > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].dex + c_BattleCharacter[i].dex * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].dex > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].dex + c_BattleCharacter[i].dex * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.dexbuffEnd, buffTime);
                break;
            case 2:
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].intel > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].intel + c_BattleCharacter[i].intel * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].intel > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].intel + c_BattleCharacter[i].intel * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].intel > 0) {
                        c_BattleCharacter[i].atk = c_BattleCharacter[i].intel + c_BattleCharacter[i].intel * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.intelbuffEnd, buffTime);
                break;
            //체력증가
            case 3:
                // One saved HP per slot; a slot that is absent or has 0 hp keeps 0 in the array.
                float[] myHp = new float[3];
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp > 0) {
                        myHp[i] = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp;
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp =
                            _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp +
                            _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hp * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp > 0) {
                        myHp[i] = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp;
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp =
                            _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp +
                            _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].hp * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp > 0) {
                        myHp[i] = _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp;
                        _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp =
                            _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp +
                            _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].hp * (buffValue / 100f);
                    }
                }

                // AllhpbuffEnd receives buffTime and the three saved values in slot order.
                _gameSceneMgr.AllhpbuffEnd(buffTime, myHp[0], myHp[1], myHp[2]);

                break;
            case 4:
                // Same compounding rule as the single-hero defense buff, applied per slot.
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].def > 0) {
                        c_BattleCharacter[i].def = c_BattleCharacter[i].def + c_BattleCharacter[i].def * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                        c_BattleCharacter[i].def = c_BattleCharacter[i].def + c_BattleCharacter[i].def * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                        c_BattleCharacter[i].def = c_BattleCharacter[i].def + c_BattleCharacter[i].def * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.defbuffEnd, buffTime);
                break;
            //회피
            case 5:
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].evade > 0) {
                        c_BattleCharacter[i].evade = c_BattleCharacter[i].evade + c_BattleCharacter[i].evade * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                        c_BattleCharacter[i].evade = c_BattleCharacter[i].evade + c_BattleCharacter[i].evade * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                        c_BattleCharacter[i].evade = c_BattleCharacter[i].evade + c_BattleCharacter[i].evade * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.evadebuffEnd, buffTime);
                break;
            // 모자
            case 6:
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].hat > 0) {
                        c_BattleCharacter[i].hat = c_BattleCharacter[i].hat + c_BattleCharacter[i].hat * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                        c_BattleCharacter[i].hat = c_BattleCharacter[i].hat + c_BattleCharacter[i].hat * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                        c_BattleCharacter[i].hat = c_BattleCharacter[i].hat + c_BattleCharacter[i].hat * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.hatbuffEnd, buffTime);
                break;
            //명중
            case 7:
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].accuracy > 0) {
                        c_BattleCharacter[i].accuracy =
                    c_BattleCharacter[i].accuracy + c_BattleCharacter[i].accuracy * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                        c_BattleCharacter[i].accuracy =
                    c_BattleCharacter[i].accuracy + c_BattleCharacter[i].accuracy * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                        c_BattleCharacter[i].accuracy =
                    c_BattleCharacter[i].accuracy + c_BattleCharacter[i].accuracy * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.accbuffEnd, buffTime);
                break;
            //치명
            case 8:
                for (int i = 0; i < 3; i++) {
                    if (Constants.CharPos_0 >= 0 && i == 0 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_0].cri > 0) {
                        c_BattleCharacter[i].cri = c_BattleCharacter[i].cri + c_BattleCharacter[i].cri * (buffValue / 100f);
                    } else if (Constants.CharPos_1 > 0 && i == 1 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_1].str > 0) {
                        c_BattleCharacter[i].cri = c_BattleCharacter[i].cri + c_BattleCharacter[i].cri * (buffValue / 100f);
                    } else if (Constants.CharPos_2 > 0 && i == 2 && _gameSceneMgr.characterMgr.c_Character[Constants.CharPos_2].str > 0) {
                        c_BattleCharacter[i].cri = c_BattleCharacter[i].cri + c_BattleCharacter[i].cri * (buffValue / 100f);
                    }
                }
                AllBuffEnd(_gameSceneMgr.cribuffEnd, buffTime);
                break;
        }

    }


    //아이템시스템에서 사용할 
    private void useItem()
    {

    }


}
