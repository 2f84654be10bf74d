/*
 * Runs one enemy's automatic attacks in a timed battle and puts status conditions on the player's
 * characters. EnemyAttackSelect stores the enemy's data row and screen slot, reads its attack
 * patterns, and starts the coroutine loops listed for that enemy's name. Each loop runs while
 * _bAttackchk is true. A loop either sends hits to the enemy script at the stored slot, removes a
 * share of a character's HP, or turns lanes into blocks through NewGameSceneMgr. AddCondition
 * rolls a chance and starts a one-second InvokeRepeating tick for the condition; the tick counts
 * down a shared field, changes HP or stats, and calls condiEnd when it stops. Getcharindex picks
 * the target character by reading the DataIndex of the enemy script at the stored slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySkill : MonoBehaviour
{
    /// <summary>
    /// Row in battleMgr.c_BattleEnemy that holds this enemy's stats and patterns. It is -1 until
    /// EnemyAttackSelect sets it, so the coroutines and tick methods must only run after that call.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// Screen slot, compared with Constants.EnemyPos_0/1/2 to pick which NewGameSceneMgr enemy
    /// script gets casting, attack and condition calls. A value that matches none of them makes
    /// those calls do nothing.
    /// </summary>
    private int OriIndex = -1;

    /// <summary>
    /// Each coroutine loop reads this only at the top, so setting it false stops the loops after
    /// the current cycle has finished its waits and its attack.
    /// </summary>
    public bool _bAttackchk = true;
    /// <summary>
    /// Holds the name passed to EnemyAttackSelect; the switch there reads the parameter directly,
    /// not this field.
    /// </summary>
    string Enemy;
    float SaveCharDef;
    float SaveCharPower;
    float SaveCharhat;
    /// <summary>
    /// Bleed stack count. Hemorrhage caps it at 5, and HemorrhageInvoke resets it to 0 when
    /// bleeding ends.
    /// </summary>
    int HemorrhageIncrease;
    /// <summary>
    /// Bleed ticks left, -1 while idle. Each *Cnt field works the same way: AddCondition sets it to
    /// ConditionTime before the condition is applied, and the matching Invoke method lowers it by
    /// one each second.
    /// </summary>
    int HemorrhageCnt = -1;
    int PoisonIncrease;
    int PoisonCnt = -1;
    /// <summary>
    /// FreezingIncrease, BurnsIncrease, StunIncrease and FearIncrease only ever hold 0 or 1 and act
    /// as active flags. Their condition methods return early while the flag is positive, so only
    /// bleeding and poison stack.
    /// </summary>
    int FreezingIncrease;
    int FreezingCnt = -1;
    /// <summary>
    /// Hat amount taken away by Freezing, kept so FrezzingInvoke can add exactly that amount back
    /// when freezing ends.
    /// </summary>
    float decreseHat;
    int BurnsIncrease;
    int BurnsCnt = -1;
    int StunIncrease;
    int StunCnt = -1;
    int FearIncrease;
    int FearCnt = -1;

    /// <summary>
    /// Lane-blocking patterns for AddDisBlock. Callers cast a member to int, so the order matters:
    /// e_RandOneLine is 0, e_RandTwoLine 1, e_AllLine 2, e_CenterLine 3, e_LeftRightLine 4,
    /// e_CLRrandLine 5 and e_DefaultRuleLine 6, matching the Type branches there.
    /// </summary>
    public enum BlockState
    {
        e_RandOneLine,
        e_RandTwoLine,
        e_AllLine,
        e_CenterLine,//중앙
        e_LeftRightLine,//좌우
        e_CLRrandLine,//랜덤
        e_DefaultRuleLine
    }
    public BlockState blockstate;

    /// <summary>
    /// Starts this enemy's attack loops. It stores the data row, slot and name, reads timing,
    /// power, rule and condition values for three patterns from c_BattleEnemy[index], then starts
    /// the coroutines for EnemyName. Each coroutine has its own timer, so a monster with two
    /// patterns attacks on two separate clocks. A name with no case starts nothing. Calling this
    /// again adds more coroutines and does not stop the ones already running.
    /// </summary>
    public void EnemyAttackSelect(string EnemyName, int DataIndex, int OriginIndex)
    {
        // Set index and OriIndex before any coroutine starts, because the coroutines read these
        // fields on every cycle rather than copying them.
        index = DataIndex;
        OriIndex = OriginIndex;
        Enemy = EnemyName;

        // atkTime is the wait between attacks, and casting is the extra wind-up after it. One
        // cycle of pattern 0 therefore lasts ATKTIME1 + CASTINGTIME1 seconds; for example, 3 and
        // 1.5 give an attack every 4.5 seconds.
        float ATKTIME1 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_0_atkTime;
        float ATKTIME2 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_1_atkTime;
        float ATKTIME3 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_2_atkTime;

        float ATKPOWER1 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_0_power;
        float ATKPOWER2 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_1_power;
        float ATKPOWER3 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_2_power;

        // Rule values go straight to EnemyAtkrule. Rule 1 also plays the normal hit effect in
        // DefaultEmenyAtk, unless the call passes addcondition 1.
        int RULE1 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_0;
        int RULE2 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_1;
        int RULE3 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_2;

        float CASTINGTIME1 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_0_casting;
        float CASTINGTIME2 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_1_casting;
        float CASTINGTIME3 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].Pattern_2_casting;

        // The cast to int drops any fractional part, so a chance of 12.9 becomes 12.
        int CONCHANCE1 = (int)NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_0_condChance;
        int CONCHANCE2 = (int)NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_1_condChance;
        int CONCHANCE3 = (int)NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_2_condChance;

        int CONDITYPE1 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_0_condType;
        int CONDITYPE2 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_1_condType;
        int CONDITYPE3 = NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_2_condType;

        int CONDITIME1 = (int)NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_0_condTime;
        int CONDITIME2 = (int)NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_0_condTime;
        int CONDITIME3 = (int)NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].pattern_0_condTime;

        // Each case chooses which patterns run and whether lanes get blocked. A trailing 1 in a
        // DefaultEmenyAtk call turns off its normal hit effect. The first argument of AddDisBlock
        // is the number of seconds between blockings.
        switch (EnemyName)
        {
            case "m0001":
                Debug.Log("m0001 공격 시작");
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1,1));
                break;

            case "m0002":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0003":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0004":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0005":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                // This pattern removes a share of the character's current HP and does not go
                // through EnemyAtkrule or show a casting bar.
                StartCoroutine(HpPerDamageAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2));
                // Blocks one random lane every 20 seconds, on its own timer, separate from both
                // attack patterns.
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0006":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0007":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2));
                break;

            case "m0008":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0009":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0010":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1,1));
                break;

            case "m0011":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0012":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0013":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2,1));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0014":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0015":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1,1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2,1));
                break;

            case "m0016":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0017":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0018":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2,1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0019":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0020":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                // e_RandTwoLine makes two random lane picks each interval, and both picks can land
                // on the same lane.
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_RandTwoLine, -1));
                break;

            case "m0021":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                // e_AllLine blocks the left, centre and right lanes together every 40 seconds.
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_AllLine, -1));
                break;

            case "m0022":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_AllLine, -1));
                break;

            case "m0023":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));               
                break;

            case "m0024":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0025":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0026":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0027":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0028":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0029":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0030":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0031":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0032":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                // e_CenterLine blocks only the centre lane each interval.
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_CenterLine, -1));
                break;

            case "m0033":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                // e_LeftRightLine blocks both outer lanes together and leaves the centre lane
                // open.
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_LeftRightLine, -1));
                break;

            case "m0034":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_CenterLine, -1));
                break;

            case "m0035":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0036":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0037":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandTwoLine, -1));
                break;

            case "m0038":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0039":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0040":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                // e_CLRrandLine decides each interval, with even odds, between blocking the centre
                // lane and blocking both outer lanes.
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_CLRrandLine, -1));
                break;

            case "m0041":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_AllLine, -1));
                break;

            case "m0042":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                // e_DefaultRuleLine is 6, which AddDisBlock turns into the lane of the character
                // Getcharindex currently points at.
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_DefaultRuleLine, -1));
                break;

            case "m0043":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_AllLine, -1));
                break;

            case "m0044":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_AllLine, -1));
                break;

            case "m0045":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0046":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0047":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0048":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_RandTwoLine, -1));
                break;

            case "m0049":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(HpPerDamageAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_RandTwoLine, -1));
                break;

            case "m0050":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                break;

            case "m0051":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0052":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1,1));
                break;

            case "m0053":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0054":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_AllLine, -1));
                break;

            case "m0055":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                // Passing 0 here is the same as leaving out the argument, so this pattern shows
                // the normal hit effect when its rule is 1.
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 0));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_AllLine, -1));
                break;

            case "m0056":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0057":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0058":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_RandTwoLine, -1));
                break;

            case "m0059":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                break;

            case "m0060":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                break;

            case "m0061":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(HpPerDamageAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2));
                break;

            case "m0062":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1,1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2,1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3,1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_RandOneLine, -1));
                break;

            case "m0063":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1,1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(30,(int)BlockState.e_RandOneLine,-1));
                break;

            case "m0064":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(40, (int)BlockState.e_AllLine, -1));
                break;

            case "m0065":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                // The wind-up is fixed at 5 seconds here instead of the table value.
                // HpPerDamageAtk only waits out this time and shows no casting bar.
                StartCoroutine(HpPerDamageAtk(5, ATKTIME3, ATKPOWER3, RULE3));
                StartCoroutine(AddDisBlock(20, (int)BlockState.e_DefaultRuleLine, -1));
                break;

            case "m0066":
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME1, ATKTIME1, ATKPOWER1, RULE1, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME2, ATKTIME2, ATKPOWER2, RULE2, 1));
                StartCoroutine(DefaultEmenyAtk(CASTINGTIME3, ATKTIME3, ATKPOWER3, RULE3, 1));
                StartCoroutine(AddDisBlock(30, (int)BlockState.e_AllLine, -1));
                break;


        }
    }
    /// <summary>
    /// Repeating basic attack. It waits AtkSpeed, shows the casting bar if castingtime is positive,
    /// waits castingtime, then has the enemy script at OriIndex apply rule with AtkPower. It
    /// repeats until _bAttackchk is false.
    /// </summary>
    public IEnumerator DefaultEmenyAtk(float castingtime, float AtkSpeed, float AtkPower, int rule, int addcondition = 0)
    {
        while (_bAttackchk)
        {
            // Because the wait comes first, a newly started enemy never hits at once; the first
            // hit lands after AtkSpeed plus castingtime.
            yield return new WaitForSeconds(AtkSpeed);
            if(castingtime > 0)
            {
                // The slot checks choose the enemy script for OriIndex. A slot outside the three
                // positions shows no bar and sends no hit.
                if (OriIndex == Constants.EnemyPos_0)
                    NewGameSceneMgr.instance.EnemyScript_0.moncasting_script.StartCasting(castingtime);

                if (OriIndex == Constants.EnemyPos_1)
                    NewGameSceneMgr.instance.EnemyScript_1.moncasting_script.StartCasting(castingtime);

                if (OriIndex == Constants.EnemyPos_2)
                    NewGameSceneMgr.instance.EnemyScript_2.moncasting_script.StartCasting(castingtime);
            }

            // This wait runs even when no bar was shown, so the hit always comes castingtime after
            // the casting bar would start.
            yield return new WaitForSeconds(castingtime);

            // The hit carries the data row index rather than the slot, so the enemy script can
            // look up this enemy's stats itself.
            if (OriIndex == Constants.EnemyPos_0)
                NewGameSceneMgr.instance.EnemyScript_0.EnemyAtkrule(rule, index, AtkPower);

            if (OriIndex == Constants.EnemyPos_1)
                NewGameSceneMgr.instance.EnemyScript_1.EnemyAtkrule(rule, index, AtkPower);

            if (OriIndex == Constants.EnemyPos_2)
                NewGameSceneMgr.instance.EnemyScript_2.EnemyAtkrule(rule, index, AtkPower);

            // With rule 1 and addcondition 0, this plays the normal splash effect on the
            // characters; in every other case no effect is played here.
            if (rule == 1)
            {
                if(addcondition == 0)
                    Singleton<EffectManager>.Instance.HoldEffect(NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_NORMAL);
                
            }

        }
    }
    /// <summary>
    /// Asks the enemy script at the given slot to run its attack check. A slot outside the three
    /// known positions does nothing.
    /// </summary>
    void EnemyAttChk(int oriindex)
    {
        if (oriindex == Constants.EnemyPos_0)
            NewGameSceneMgr.instance.EnemyScript_0.EmenyAttackChk();

        if (oriindex == Constants.EnemyPos_1)
            NewGameSceneMgr.instance.EnemyScript_1.EmenyAttackChk();

        if (oriindex == Constants.EnemyPos_2)
            NewGameSceneMgr.instance.EnemyScript_2.EmenyAttackChk();
    }
    /// <summary>
    /// Returns the DataIndex of the enemy script at the slot; every method here uses it as the
    /// target character index. It returns -1 when the slot matches no position. AddCondition
    /// rewrites that DataIndex to step through the characters, so the result depends on the last
    /// value written.
    /// </summary>
    int Getcharindex(int oriindex)
    {
        int number = -1;

        if (oriindex == Constants.EnemyPos_0)
            number = NewGameSceneMgr.instance.EnemyScript_0.DataIndex;

        if (oriindex == Constants.EnemyPos_1)
            number = NewGameSceneMgr.instance.EnemyScript_1.DataIndex;

        if (oriindex == Constants.EnemyPos_2)
            number = NewGameSceneMgr.instance.EnemyScript_2.DataIndex;

        return number;
    }
    /// <summary>
    /// Reports a condition tick to the enemy script at the slot, along with the character index
    /// from Getcharindex.
    /// </summary>
    void EnemycondiChk(int oriindex,int condi)
    {
        if (oriindex == Constants.EnemyPos_0)
            NewGameSceneMgr.instance.EnemyScript_0.EnemyConditionAtkChk(condi, Getcharindex(oriindex));

        if (oriindex == Constants.EnemyPos_1)
            NewGameSceneMgr.instance.EnemyScript_1.EnemyConditionAtkChk(condi, Getcharindex(oriindex));

        if (oriindex == Constants.EnemyPos_2)
            NewGameSceneMgr.instance.EnemyScript_2.EnemyConditionAtkChk(condi, Getcharindex(oriindex));
    }

    /// <summary>
    /// Adds one bleed stack (at most 5), updates the stack count on the target's conditionMgr,
    /// restarts the one-second tick, and lowers defence by 2% of its current value per stack.
    /// Example: def 100 at 1 stack becomes 98; a second call at 2 stacks gives 98 - 98 × 0.04 =
    /// 94.08.
    /// </summary>
    void Hemorrhage()
    {
        HemorrhageIncrease++;
        if (HemorrhageIncrease > 5)
            HemorrhageIncrease = 5;

        NewGameSceneMgr.instance._Character[Getcharindex(OriIndex)].GetComponent<conditionMgr>().CondiCnt((int)Enums.ConditionType.Condition_Hemorrhage, HemorrhageIncrease);
        // Cancelling first keeps a single schedule. A repeat application pushes the next tick to
        // one second later instead of adding a second tick each second.
        CancelInvoke("HemorrhageInvoke");
        InvokeRepeating("HemorrhageInvoke", 1, 1);

        NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def =
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def -
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def * ((float)0.02 * HemorrhageIncrease);
    }
    /// <summary>
    /// One bleed tick. It subtracts max(0, enemy atk × 1% per stack − def) from HP, reports the
    /// tick, and ends bleeding once the counter reaches 0 or HP is 0 or less. Example: atk 500, 3
    /// stacks, def 10 gives 15 − 10 = 5 HP lost.
    /// </summary>
    void HemorrhageInvoke()
    {
        // The count drops before the damage and the end test, so HemorrhageCnt = 3 deals damage at
        // 2, 1 and 0: three hits, the last included.
        HemorrhageCnt--;
        NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp =
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp -
            Mathf.Max(0f, NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].atk * ((float)0.01 * HemorrhageIncrease) -
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def);

        EnemycondiChk(OriIndex, (int)Enums.ConditionType.Condition_Hemorrhage);

        if (HemorrhageCnt <= 0 || NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp <= 0)
        {
            // Resetting the stacks to 0 makes the next application start again at 1 stack.
            CancelInvoke("HemorrhageInvoke");
            HemorrhageCnt = -1;
            HemorrhageIncrease = 0;
            condiEnd(Getcharindex(OriIndex), (int)Enums.ConditionType.Condition_Hemorrhage);
        }
    }

    /// <summary>
    /// Adds one poison stack (at most 5), shows the count on the target's conditionMgr and restarts
    /// the tick. Unlike bleeding, it changes no stat when applied.
    /// </summary>
    void Poison()
    {
        PoisonIncrease++;
        if (PoisonIncrease > 5)
            PoisonIncrease = 5;

        NewGameSceneMgr.instance._Character[Getcharindex(OriIndex)].GetComponent<conditionMgr>().CondiCnt((int)Enums.ConditionType.Condition_Poison, PoisonIncrease);
        
        CancelInvoke("PoisonInvoke");
        InvokeRepeating("PoisonInvoke", 1, 1);
    }
    /// <summary>
    /// One poison tick. The end test runs before the damage, so PoisonCnt = 3 deals damage at 2 and
    /// 1 only, two hits in all. It also stops when there is no character index or HP is already 0.
    /// </summary>
    void PoisonInvoke()
    {
        PoisonCnt--;

        if (PoisonCnt <= 0 || Getcharindex(OriIndex) < 0 || NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp <= 0)
        {
            CancelInvoke("PoisonInvoke");
            PoisonCnt = -1;
            PoisonIncrease = 0;
            condiEnd(Getcharindex(OriIndex), (int)Enums.ConditionType.Condition_Poison);
            return;
        }

            // Damage is max(0, enemy atk × 1% per stack − def). Example: atk 800, 5 stacks, def 30
            // gives 40 − 30 = 10 per tick.
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp =
              NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp -
              Mathf.Max(0f, NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].atk * ((float)0.01 * PoisonIncrease) -
              NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def);

        EnemycondiChk(OriIndex, (int)Enums.ConditionType.Condition_Poison);
    }

    /// <summary>
    /// A single-application condition. While active, repeated calls only keep the tick scheduled, so
    /// the hat cut is never stacked.
    /// </summary>
    void Freezing()
    {
        // On a repeat call the timer is restarted only if it is not running, for example after
        // AddCondition cancelled it to set a new FreezingCnt.
        if (FreezingIncrease > 0)
        {
            if (!IsInvoking("FrezzingInvoke"))
                InvokeRepeating("FrezzingInvoke", 1, 1);
            return;
        }

        FreezingIncrease++;

        // The cut is 2% of the current hat value. For example, hat 50 stores 1 in decreseHat and
        // leaves 49.
        decreseHat = NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hat * (float)0.02;

        InvokeRepeating("FrezzingInvoke", 1, 1);

        NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hat =
          NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hat - decreseHat;
    }
    /// <summary>
    /// One freezing tick. It counts down and reports while freezing is active; on the last tick it
    /// adds decreseHat back and clears the flag. FreezingCnt = 2 gives one report, then the restore
    /// on the second tick.
    /// </summary>
    void FrezzingInvoke()
    {
        FreezingCnt--;

        if (FreezingCnt <= 0 || Getcharindex(OriIndex) < 0)
        {
            CancelInvoke("FrezzingInvoke");
            FreezingCnt = -1;
            FreezingIncrease = 0;
            condiEnd(Getcharindex(OriIndex), (int)Enums.ConditionType.Condition_Freezing);

            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hat =
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hat + decreseHat;
        }
        else
            EnemycondiChk(OriIndex, (int)Enums.ConditionType.Condition_Freezing);
    }

    /// <summary>
    /// Marks burns as active and starts the tick. Repeat calls while it is active only make sure
    /// the tick is still scheduled, so the damage never stacks.
    /// </summary>
    void Burns()
    {
        if (BurnsIncrease > 0)
        {
            if (!IsInvoking("BurnsInvoke"))
                InvokeRepeating("BurnsInvoke", 1, 1);
            return;
        }

        BurnsIncrease++;        

        InvokeRepeating("BurnsInvoke", 1, 1);
    }
    /// <summary>
    /// One burn tick. The end test runs first, so BurnsCnt = 4 gives three damaging ticks. Damage
    /// is a flat 10% of enemy atk minus def, floored at 0. Example: atk 300, def 10 gives 20 per
    /// tick.
    /// </summary>
    void BurnsInvoke()
    {
        BurnsCnt--;
        if (BurnsCnt <= 0 || Getcharindex(OriIndex) < 0 || NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp <= 0)
        {
            CancelInvoke("BurnsInvoke");
            BurnsCnt = -1;
            BurnsIncrease = 0;
            condiEnd(Getcharindex(OriIndex), (int)Enums.ConditionType.Condition_Burns);
        }
        else
        {
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp =
               NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp -
               Mathf.Max(0f, NewGameSceneMgr.instance.battleMgr.c_BattleEnemy[index].atk * (float)0.1 -
               NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def);

            EnemycondiChk(OriIndex, (int)Enums.ConditionType.Condition_Burns);
        }
    }

    /// <summary>
    /// Applies stun once. Further calls while StunIncrease is positive return without touching the
    /// timer. For the lane chosen by Getcharindex, it calls that lane's stun method and clears the
    /// lane's down flag.
    /// </summary>
    void Stun()
    {
        if (StunIncrease > 0)
            return;

        StunIncrease++;    

        // There is no CancelInvoke here; the early return above is what stops a second schedule
        // from being added while stun is active.
        InvokeRepeating("StunInvoke", 1, 1);

        if (Getcharindex(OriIndex) == Constants.CharLocation_0)
        {
            NewGameSceneMgr.instance.LeftStun();
            NewGameSceneMgr.instance.b_LeftDown = false;
        }
            

        if (Getcharindex(OriIndex) == Constants.CharLocation_1)
        {
            NewGameSceneMgr.instance.CenterStun();
            NewGameSceneMgr.instance.b_CenterDown = false;
        }
            

        if (Getcharindex(OriIndex) == Constants.CharLocation_2)
        {
            NewGameSceneMgr.instance.RightStun();
            NewGameSceneMgr.instance.b_RightDown = false;
        }         
    }
    /// <summary>
    /// One stun tick. It reports on every tick, the last included. When the count runs out, HP
    /// reaches 0, or there is no character, it ends the lane's stun, calls the lane's note-down
    /// method, sets the down flag back to true and clears the condition.
    /// </summary>
    void StunInvoke()
    {
        StunCnt--;
        EnemycondiChk(OriIndex, (int)Enums.ConditionType.Condition_Sturn);

        if (StunCnt <= 0 || Getcharindex(OriIndex) < 0 || NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp <= 0)
        {
            CancelInvoke("StunInvoke");
            StunCnt = -1;
            StunIncrease = 0;

            // These three checks undo, lane by lane, what Stun set when it began.
            if (Getcharindex(OriIndex) == Constants.CharLocation_0)
            {
                NewGameSceneMgr.instance.LeftStunEnd();
                NewGameSceneMgr.instance._LNoteDown();
                NewGameSceneMgr.instance.b_LeftDown = true;
            }
                

            if (Getcharindex(OriIndex) == Constants.CharLocation_1)
            {
                NewGameSceneMgr.instance.CenterStunEnd();
                NewGameSceneMgr.instance._CNoteDown();
                NewGameSceneMgr.instance.b_CenterDown = true;
            }
                

            if (Getcharindex(OriIndex) == Constants.CharLocation_2)
            {
                NewGameSceneMgr.instance.RightStunEnd();
                NewGameSceneMgr.instance._RNoteDown();
                NewGameSceneMgr.instance.b_RightDown = true;
            }

            condiEnd(Getcharindex(OriIndex), (int)Enums.ConditionType.Condition_Sturn);
            Debug.Log("스턴이 끝났다");
        }
    }

    /// <summary>
    /// Works like Stun, but it stops the lane's notes through the NoteStop methods. A repeat call
    /// while active also restarts the tick if it is not running.
    /// </summary>
    void Fear()
    {
        if (FearIncrease > 0)
        {
            if (!IsInvoking("FearInvoke"))
                InvokeRepeating("FearInvoke", 1, 1);
            return;
        }

        FearIncrease++;

        InvokeRepeating("FearInvoke", 1, 1);

        if (Getcharindex(OriIndex) == Constants.CharLocation_0)
        {
            NewGameSceneMgr.instance.LeftNoteStop();
            NewGameSceneMgr.instance.b_LeftDown = false;
        }
            

        if (Getcharindex(OriIndex) == Constants.CharLocation_1)
        {
            NewGameSceneMgr.instance.CenterNoteStop();
            NewGameSceneMgr.instance.b_CenterDown = false;
        }
            

        if (Getcharindex(OriIndex) == Constants.CharLocation_2)
        {
            NewGameSceneMgr.instance.RightNoteStop();
            NewGameSceneMgr.instance.b_RightDown = false;
        }
    }
    /// <summary>
    /// One fear tick. It reports every second; when the count runs out or there is no character, it
    /// calls the lane's note-down method and clears the condition. It does not test HP and does not
    /// set the b_*Down flags itself.
    /// </summary>
    void FearInvoke()
    {
        FearCnt--;
        EnemycondiChk(OriIndex, (int)Enums.ConditionType.Condition_Fear);

        if (FearCnt <= 0 || Getcharindex(OriIndex) < 0)
        {
            CancelInvoke("FearInvoke");
            FearCnt = -1;
            FearIncrease = 0;

            if (Getcharindex(OriIndex) == Constants.CharLocation_0)
                NewGameSceneMgr.instance._LNoteDown();

            if (Getcharindex(OriIndex) == Constants.CharLocation_1)
                NewGameSceneMgr.instance._CNoteDown();

            if (Getcharindex(OriIndex) == Constants.CharLocation_2)
                NewGameSceneMgr.instance._RNoteDown();

            condiEnd(Getcharindex(OriIndex), (int)Enums.ConditionType.Condition_Fear);
        }

         
    }

    /// <summary>
    /// Sends rule to the enemy script at the slot with power 1 and the Condition_True flag.
    /// AddCondition uses this for the attack that carries a condition.
    /// </summary>
    void Enemyrulesetting(int oriindex, int rule, int enemyindex)
    {
        if (oriindex == Constants.EnemyPos_0)
            NewGameSceneMgr.instance.EnemyScript_0.EnemyAtkrule(rule, enemyindex, 1, (int)Enums.Condition.Condition_True);

        if (oriindex == Constants.EnemyPos_1)
            NewGameSceneMgr.instance.EnemyScript_1.EnemyAtkrule(rule, enemyindex, 1, (int)Enums.Condition.Condition_True);

        if (oriindex == Constants.EnemyPos_2)
            NewGameSceneMgr.instance.EnemyScript_2.EnemyAtkrule(rule, enemyindex, 1, (int)Enums.Condition.Condition_True);
    }

    /// <summary>
    /// Turns the character location into a _Character slot through the CharPos constants and marks
    /// the condition on its conditionMgr. An index that matches no location, such as -1, does
    /// nothing.
    /// </summary>
    void condiadd(int charindex, int conditionstate)
    {
        if (charindex == Constants.CharLocation_0)
            NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<conditionMgr>().CharCondiAdd(conditionstate);
        if (charindex == Constants.CharLocation_1)
            NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<conditionMgr>().CharCondiAdd(conditionstate);
        if (charindex == Constants.CharLocation_2)
            NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<conditionMgr>().CharCondiAdd(conditionstate);
    }
    /// <summary>
    /// Clears the condition instead of adding it; each tick method calls this when it stops.
    /// </summary>
    void condiEnd(int charindex, int conditionstate)
    {
        if (charindex == Constants.CharLocation_0)
            NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponent<conditionMgr>().CharCondiEnd(conditionstate);
        if (charindex == Constants.CharLocation_1)
            NewGameSceneMgr.instance._Character[Constants.CharPos_1].GetComponent<conditionMgr>().CharCondiEnd(conditionstate);
        if (charindex == Constants.CharLocation_2)
            NewGameSceneMgr.instance._Character[Constants.CharPos_2].GetComponent<conditionMgr>().CharCondiEnd(conditionstate);
    }

    /// <summary>
    /// Repeating condition attack. It uses the same waits and casting bar as DefaultEmenyAtk, then
    /// attacks through Enemyrulesetting and rolls a chance. On success it marks the condition, sets
    /// the matching counter to ConditionTime and applies the condition. With rule 1 it applies the
    /// condition once for each character index and plays that condition's splash effect.
    /// </summary>
    public IEnumerator AddCondition(float castingtime, float AtkSpeed, int iChance, int ConditioneState, int ConditionTime, int rule)
    {
        while (_bAttackchk)
        {
            yield return new WaitForSeconds(AtkSpeed);

            if (castingtime > 0)
            {
                if (OriIndex == Constants.EnemyPos_0)
                    NewGameSceneMgr.instance.EnemyScript_0.moncasting_script.StartCasting(castingtime);

                if (OriIndex == Constants.EnemyPos_1)
                    NewGameSceneMgr.instance.EnemyScript_1.moncasting_script.StartCasting(castingtime);

                if (OriIndex == Constants.EnemyPos_2)
                    NewGameSceneMgr.instance.EnemyScript_2.moncasting_script.StartCasting(castingtime);
            }

            yield return new WaitForSeconds(castingtime);

            Enemyrulesetting(OriIndex, rule, index);

            // Random.Range with int arguments leaves out the upper bound, so a is 1 to 99. An
            // iChance of 30 succeeds on 30 of 99 values, and any iChance of 99 or more always
            // succeeds.
            int a = UnityEngine.Random.Range(1, 100);

            if (a <= iChance)
            {
                // The condition is marked for the current Getcharindex target, before any rule-1
                // loop below rewrites DataIndex.
                condiadd(Getcharindex(OriIndex), ConditioneState);

                if (ConditioneState == (int)Enums.ConditionType.Condition_Hemorrhage)
                {
                    if(rule == 1)
                    {
                        // Cancelling before setting the counter lets Hemorrhage start one fresh
                        // schedule with the new duration.
                        CancelInvoke("HemorrhageInvoke");
                        HemorrhageCnt = ConditionTime;
                        // Writing 0, 1 and 2 into the slot's DataIndex points Getcharindex at each
                        // character in turn, so Hemorrhage runs for all three. The stack field is
                        // shared, so the three calls add three stacks, and DataIndex stays at 2
                        // afterwards.
                        for (int i = 0; i < 3; i++)
                        {
                            if (OriIndex == Constants.EnemyPos_0)
                                NewGameSceneMgr.instance.EnemyScript_0.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_1)
                                NewGameSceneMgr.instance.EnemyScript_1.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_2)
                                NewGameSceneMgr.instance.EnemyScript_2.DataIndex = i;

                            Hemorrhage();
                        }
                        Singleton<EffectManager>.Instance.HoldEffect
                        (NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_BLOOD);
                        
                    }
                    else
                    {
                        CancelInvoke("HemorrhageInvoke");
                        HemorrhageCnt = ConditionTime;
                        Hemorrhage();
                    }
                        

                }
                else if (ConditioneState == (int)Enums.ConditionType.Condition_Poison)
                {
                    if(rule == 1)
                    {
                        CancelInvoke("PoisonInvoke");
                        PoisonCnt = ConditionTime;

                        // Poison is called only inside the slot checks, so a slot outside the
                        // three positions applies no poison in this loop.
                        for (int i = 0; i < 3; i++)
                        {
                            if (OriIndex == Constants.EnemyPos_0)
                            {
                                NewGameSceneMgr.instance.EnemyScript_0.DataIndex = i;
                                Poison();
                            }                                

                            if (OriIndex == Constants.EnemyPos_1)
                            {
                                NewGameSceneMgr.instance.EnemyScript_1.DataIndex = i;
                                Poison();
                            }                                
                            if (OriIndex == Constants.EnemyPos_2)
                            {
                                NewGameSceneMgr.instance.EnemyScript_2.DataIndex = i;
                                Poison();
                            }                                
                        }
                        Singleton<EffectManager>.Instance.HoldEffect
                         (NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_POSION);
                    }
                    else
                    {
                        CancelInvoke("PoisonInvoke");
                        PoisonCnt = ConditionTime;
                        Poison();
                    }
                    
                }
                else if (ConditioneState == (int)Enums.ConditionType.Condition_Freezing)
                {
                    if(rule == 1)
                    {
                        CancelInvoke("FrezzingInvoke");
                        FreezingCnt = ConditionTime;
                        // Freezing returns early once it is active. So if freezing was idle, only
                        // the first pass (DataIndex 0) takes the hat cut, and the later passes
                        // only keep the tick scheduled.
                        for (int i = 0; i < 3; i++)
                        {
                            if (OriIndex == Constants.EnemyPos_0)
                                NewGameSceneMgr.instance.EnemyScript_0.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_1)
                                NewGameSceneMgr.instance.EnemyScript_1.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_2)
                                NewGameSceneMgr.instance.EnemyScript_2.DataIndex = i;

                            Freezing();
                        }
                        Singleton<EffectManager>.Instance.HoldEffect
                        (NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_ICE);

                    }
                    else
                    {
                        CancelInvoke("FrezzingInvoke");
                        FreezingCnt = ConditionTime;
                        Freezing();
                    }
                         
                }
                else if (ConditioneState == (int)Enums.ConditionType.Condition_Burns)
                {
                    if(rule == 1)
                    {
                        CancelInvoke("BurnsInvoke");
                        BurnsCnt = ConditionTime;
                        // Burns sets its flag only on the first pass. After the loop, the ticks
                        // target whatever Getcharindex returns, which is 2 here.
                        for (int i = 0; i < 3; i++)
                        {
                            if (OriIndex == Constants.EnemyPos_0)
                                NewGameSceneMgr.instance.EnemyScript_0.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_1)
                                NewGameSceneMgr.instance.EnemyScript_1.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_2)
                                NewGameSceneMgr.instance.EnemyScript_2.DataIndex = i;

                            Burns();
                        }
                        Singleton<EffectManager>.Instance.HoldEffect
                          (NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_FIRE);

                    }
                    else
                    {
                        CancelInvoke("BurnsInvoke");
                        BurnsCnt = ConditionTime;
                        Burns();
                    }
                        
                }
                else if (ConditioneState == (int)Enums.ConditionType.Condition_Sturn)
                {
                    if(rule == 1)
                    {
                        CancelInvoke("SturnInvoke");
                        StunCnt = ConditionTime;
                        // Stun returns at once when already active. So only the first pass calls a
                        // lane's stun method, for the character at DataIndex 0 when stun was idle.
                        for (int i = 0; i < 3; i++)
                        {
                            if (OriIndex == Constants.EnemyPos_0)
                                NewGameSceneMgr.instance.EnemyScript_0.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_1)
                                NewGameSceneMgr.instance.EnemyScript_1.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_2)
                                NewGameSceneMgr.instance.EnemyScript_2.DataIndex = i;

                            Stun();
                        }
                        Singleton<EffectManager>.Instance.HoldEffect
                            (NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_STUN);
                    }

                    else
                    {
                        CancelInvoke("SturnInvoke");
                        StunCnt = ConditionTime;
                        Stun();
                    }
                        
                }
                else if (ConditioneState == (int)Enums.ConditionType.Condition_Fear)
                {
                    if(rule == 1)
                    {
                        CancelInvoke("FearInvoke");
                        FearCnt = ConditionTime;
                        // Fear acts like Stun here: only the first pass stops a lane's notes,
                        // unless fear was already active, in which case each pass only makes sure
                        // the tick is scheduled.
                        for (int i = 0; i < 3; i++)
                        {
                            if (OriIndex == Constants.EnemyPos_0)
                                NewGameSceneMgr.instance.EnemyScript_0.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_1)
                                NewGameSceneMgr.instance.EnemyScript_1.DataIndex = i;

                            if (OriIndex == Constants.EnemyPos_2)
                                NewGameSceneMgr.instance.EnemyScript_2.DataIndex = i;

                            Fear();
                        }
                        Singleton<EffectManager>.Instance.HoldEffect
                          (NewGameSceneMgr.instance._CharSplashtras, EffectManager.TYPE.EF_07_SDAMAGE_FEAR);
                    }
                       
                    else
                    {
                        CancelInvoke("FearInvoke");
                        FearCnt = ConditionTime;
                        Fear();
                    }
                        
                }
            }
        }
    }

    /// <summary>
    /// Repeating percentage attack. After AtkSpeed and castingtime it subtracts max(0, current HP ×
    /// AtkPower − def). Example: HP 1000, AtkPower 0.1, def 20 loses 80 and leaves 920; because it
    /// scales with current HP, each hit gets smaller as HP falls. It calls no enemy script and
    /// plays no effect.
    /// </summary>
    public IEnumerator HpPerDamageAtk(float castingtime, float AtkSpeed, float AtkPower, int rule)
    {
        while (_bAttackchk)
        {
            yield return new WaitForSeconds(AtkSpeed);
            yield return new WaitForSeconds(castingtime);
            // The continue skips the hit when there is no character, and the next try still waits
            // a full cycle.
            if (Getcharindex(OriIndex) < 0)
                continue;
            
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp =
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp -
            Mathf.Max(0f, NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].hp * AtkPower -
            NewGameSceneMgr.instance.battleMgr.c_BattleCharacter[Getcharindex(OriIndex)].def);
        }
    }

    /// <summary>
    /// Every AtkSpeed seconds, turns one or more lanes into blocks according to Type, which is the
    /// int value of a BlockState member.
    /// </summary>
    public IEnumerator AddDisBlock(float AtkSpeed, int Type, int rule)
    {
        while (_bAttackchk)
        {
            yield return new WaitForSeconds(AtkSpeed);

            // Types 0 to 2 call the helper methods below, and types 3 to 5 call the
            // NewGameSceneMgr lane setters directly.
            if (Type == 0)
                RandomSoloDisBlock();
            else if (Type == 1)
                RandomTwoDisBlock();
            else if (Type == 2)
                AllDisBlock();
            else if (Type == 3)
               NewGameSceneMgr.instance. C_SetBlockType();
            else if (Type == 4)
            {
                NewGameSceneMgr.instance.L_SetBlockType();
                NewGameSceneMgr.instance.R_SetBlockType();
            }
            else if (Type == 5)
            {
                // Random.Range(0, 2) with ints gives only 0 or 1, so there are even odds between
                // the centre lane and both side lanes.
                int a = UnityEngine.Random.Range(0, 2);

                if (a == 0)
                    NewGameSceneMgr.instance.C_SetBlockType();
                else if (a == 1)
                {
                    NewGameSceneMgr.instance.L_SetBlockType();
                    NewGameSceneMgr.instance.R_SetBlockType();
                }
            }
            else if (Type == 6 || Type == 7)
            {
                // Types 6 and 7 block the lane of the current Getcharindex target; with no target
                // (-1), nothing is blocked.
                if (Getcharindex(OriIndex) == Constants.CharLocation_0)
                    NewGameSceneMgr.instance.L_SetBlockType();
                else if (Getcharindex(OriIndex) == Constants.CharLocation_1)
                    NewGameSceneMgr.instance.C_SetBlockType();
                else if (Getcharindex(OriIndex) == Constants.CharLocation_2)
                    NewGameSceneMgr.instance.R_SetBlockType();
            }                
        }
    }
    /// <summary>
    /// Picks one lane with equal odds, comparing the draw of 0 to 2 with the CharLocation
    /// constants.
    /// </summary>
    void RandomSoloDisBlock()
    {
        int num = UnityEngine.Random.Range(0, 3);

        if (num == Constants.CharLocation_0)
        {
            NewGameSceneMgr.instance.L_SetBlockType();
        }                
        else if (num == Constants.CharLocation_1)
        {
            NewGameSceneMgr.instance.C_SetBlockType();
        }                
        else if (num == Constants.CharLocation_2)
        {
            NewGameSceneMgr.instance.R_SetBlockType();
        }
            
    }

    /// <summary>
    /// Makes two separate draws, so the same lane can be picked twice, leaving only one lane
    /// blocked in that round; this happens one time in three.
    /// </summary>
    void RandomTwoDisBlock()
    {
        for (int i = 0; i < 2; i++)
        {
            int num = UnityEngine.Random.Range(0, 3);

            if (num == 0)
            {
                NewGameSceneMgr.instance.L_SetBlockType();
            }
                
            else if (num == 1)
            {
                NewGameSceneMgr.instance.C_SetBlockType();
            }

            else if (num == 2)
            {
                NewGameSceneMgr.instance.R_SetBlockType();
            }
        }
    }

    /// <summary>
    /// Blocks the left, centre and right lanes together, in that order, on a single call.
    /// </summary>
    void AllDisBlock()
    {
        NewGameSceneMgr.instance.L_SetBlockType();
        NewGameSceneMgr.instance.C_SetBlockType();
        NewGameSceneMgr.instance.R_SetBlockType();
    }
}
