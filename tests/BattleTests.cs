/*
 * Plays stages in GameScene by running scripted command strings through Game.Run (scene messages,
 * taps, holds and waits), then checks the rendered screen text, the user's stored state and the
 * live battle objects. EnterStage signs up a fresh user and can change that user's stored state
 * and sign in again before following MapPath into a stage. Fight repeats tap-and-hold rounds until
 * a result panel appears. The rule tests work on BattleManager through Battle, pin weapon rolls
 * with FixRoll and compute the expected damage with AfterDefence. Tests that edit shared
 * EpisodeData rows put them back in finally, so later tests see the table unchanged.
 */
extern alias server;
using System;
using System.Linq;
using server::StandInServer;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>J17-J20: a stage played in GameScene, fever, results and the in-game options; then the battle rules.</summary>
public class BattleTests
{
    /// <summary>From the lobby to stage 1-n with the saved (starter) party: the map and stage pages' path.</summary>
    static string[] MapPath(int stage)
    {
        // Stage n is clicked as Stage_(n-1), so stage 3 opens Stage_2. Next_Button is pressed
        // twice to get through the stage info pages, and the final 8 second wait lets GameScene
        // load before the caller asserts on it.
        return new[] { "send LobbyManager NextPage", "wait 1", "send MapControl TouchMap Episode_0", "wait 1",
            "send MapControl OnclickedStage Stage_" + (stage - 1), "wait 1", "send MapControl StageInfoButtons Next_Button",
            "wait 1", "send MapControl StageInfoButtons Next_Button", "wait 8" };
    }

    /// <summary>A new user (its stored state changed by seed, then signed in again) in battle on stage 1-n.</summary>
    static NewGameSceneMgr EnterStage(int stage = 1, Action<UserState> seed = null)
    {
        // Game.Serial makes each name distinct, so every call plays as a new user with starter
        // data.
        Game.EnterLobby("용병" + Game.Serial);
        if (seed != null)
        {
            // The seed edits the server's stored state while holding its Sync lock. Restarting the
            // device and logging in as a guest again makes the client read the changed state;
            // without that second login the client would keep the values it loaded in the lobby.
            lock (Game.Server.Sync) seed(Game.User);
            Game.Start(Settings.Get("device_id"));
            Game.Run("wait 12", "send IntroManager guestLogin", "wait 6");
        }
        Game.Run(MapPath(stage));
        Assert.Equal("GameScene", Player.SceneName);
        return NewGameSceneMgr.instance;
    }

    /// <summary>Rounds of play: a tap on every slot of the three lanes, then a hold on one lane's bottom block (a casting
    /// block fires when held); a hero whose fever label shows is tapped. Ends when the result shows.</summary>
    internal static string Fight(int rounds, bool fever = true)
    {
        // The first check uses the screen from before any taps, and later checks use the screen
        // captured at the end of the previous round, so the loop stops one round after a
        // ResultItem or ResultPopup panel appears.
        string screen = Game.Screen;
        for (int r = 0; r < rounds && !screen.Contains("ResultItem/") && !screen.Contains("ResultPopup/"); r++)
        {
            // Each round taps three lanes at x = -180, 0 and 180 and five rows per lane at y = 0,
            // 133, 266, 399 and 532.
            foreach (int x in new[] { -180, 0, 180 })
                for (int y = 0; y < 5; y++) Game.Run("send UICamera Tap " + x + " " + y * 133, "wait 0.01");
            // The held lane cycles through the rounds: r = 0 gives (0-1)*180 = -180, r = 1 gives 0
            // and r = 2 gives 180. The 1.1 second hold is long enough for a casting block to fire.
            Game.Run("send UICamera Press " + (r % 3 - 1) * 180 + " 0", "wait 1.1", "send UICamera Release");
            screen = Game.Screen;
            // Heroes C_1 to C_6 are checked. This is skipped entirely when fever is false, so
            // callers can build up a gauge without spending it.
            for (int c = 1; c <= 6 && fever; c++)
                if (screen.Contains("C_" + c + "/Fever_Label")) Game.Run("send NewGameSceneMgr UseFeverButton C_" + c);
        }
        // The returned screen is the one captured before this round's fever taps.
        return screen;
    }

    /// <summary>
    /// NewGameSceneMgr.instance is read on every access, so the property follows the manager of
    /// whichever GameScene is currently loaded.
    /// </summary>
    static BattleManager Battle { get { return NewGameSceneMgr.instance.battleMgr; } }

    [Fact]
    public void J17_StageOneOneIsWonByTappingBlocks()
    {
        EnterStage();
        Assert.Contains("Top/Wave: 1 / 2", Game.Screen);
        // A single tap at the bottom of the left lane is enough to make damage show on the first
        // enemy.
        Game.Run("wait 1", "send UICamera Tap -180 0");
        Assert.Contains("Enemies/E_1/Damage_Label: ", Game.Screen);
        string screen = Fight(60);
        Assert.Contains("Top/Wave: 2 / 2", screen);
        Assert.Contains("ResultItem/AddGold: [ffc445]+ 300[-] Gold", screen);
        // A stored MaxEpStage of "0_1" records that stage 1 of the first episode has been cleared.
        Assert.Equal("0_1", Game.User.MaxEpStage);
    }

    [Fact]
    public void J17_AStageIsLostWhenAllHeroesFall()
    {
        // The stage number 35 makes this the last stage of episode 1. Stage 1's reward row is
        // renumbered to 35 so the lookup finds it, and the finally block sets it back so other
        // tests read stage 1 as usual. No input is sent during the 120 second wait, so the enemies
        // defeat the party.
        EnterStage()._iStagenum = 35; // played as the last stage of episode 1, on stage 1's rewards
        var rewards = EpisodeData.Instance._stage_rewards_1.Find(r => r.stage == 1);
        int gold = Game.User.Gold;
        rewards.stage = 35;
        try { Game.Run("wait 120"); } finally { rewards.stage = 1; }
        string screen = Game.Screen;
        Assert.Contains("ResultPopup/back/EpStageNum_Label: 스테이지1", screen);
        Assert.Contains("Top/Wave: 1 / 2", screen);
        Assert.Equal("STAGE FAIL", NewGameSceneMgr.instance.StageClearImg.spriteName);
        // A loss leaves all three heroes at 0 hp. MaxEpStage and gold stay as they were before the
        // stage.
        Assert.Equal(new[] { 0f, 0f, 0f }, Battle.c_BattleCharacter.Select(c => c.hp));
        Assert.Equal("0_0", Game.User.MaxEpStage);
        Assert.Equal(gold, Game.User.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("EpisodeNum")); // a lost 1-35 does not move on to episode 2
        Game.Run("send ResultInfoMgr GoToLobby", "wait 3");
        Assert.Equal("LobbyScene", Player.SceneName);
    }

    [Fact]
    public void J18_FeverCutInAndUltimate()
    {
        var mgr = EnterStage();
        // Runs up to 40 single rounds without using fever, stopping once C_1's label reads FEVER.
        for (int i = 0; i < 40 && !Game.Screen.Contains("Heroes/C_1/Fever_Label: FEVER"); i++) Fight(1, false);
        // The base defence comes from characterMgr. The following loop waits up to 6 seconds for
        // the battle copy to match it again, so that a buff from an earlier skill has ended before
        // the ultimate's ×1.5 is measured.
        float def = mgr.characterMgr.c_Character[Constants.CharPos_0].def;
        for (int i = 0; i < 60 && Battle.c_BattleCharacter[0].def != def; i++) Game.Run("wait 0.1");
        Game.Run("send NewGameSceneMgr UseFeverButton C_1", "wait 0.1");
        Assert.True(mgr._CharCutobj.activeSelf);
        SkeletonAnimation cutIn = UnityEngine.Object.FindObjectOfType<CutSceneManager>().GetComponentInChildren<SkeletonAnimation>();
        Assert.Equal("character_001_D_N_SkeletonData", cutIn.skeletonDataAsset.name);
        // Waits up to 3 seconds for a damage label, which shows that the ultimate has struck.
        for (int i = 0; i < 30 && !Game.Screen.Contains("/Damage_Label: "); i++) Game.Run("wait 0.1");
        Assert.DoesNotContain("Heroes/C_1/Fever_Label", Game.Screen);
        Assert.Equal(0, Battle.c_BattleCharacter[0].FeverGauge);
        // Using fever empties the gauge and raises defence to 1.5 times its base value for the
        // whole party.
        Assert.Equal(def * 1.5f, Battle.c_BattleCharacter[0].def);
        Assert.False(cutIn.gameObject.activeSelf);
        Game.Run("wait 8.5"); // the party-wide buff ends on time
        Assert.Equal(def, Battle.c_BattleCharacter[0].def);
    }

    [Fact]
    public void J19_AWinStoresExpLevelUpsBoostedGoldAndTheNextStageLoads()
    {
        // The gold is captured inside the seed, before the win, because the seed runs while the
        // stored state is being changed.
        int gold = 0;
        EnterStage(1, u =>
        {
            u.Exp = 90;
            u.Character("character_001_D_N").Exp = 30;
            // A one-day gold boost bought at the server's current time is active throughout the
            // fight.
            u.InApps.Add(new InAppItem { ItemName = "골드 1일 부스트", BuyType = "day", Duration = 86400, BoughtAt = Game.Server.Now });
            gold = u.Gold;
        });
        string screen = Fight(60);
        Assert.Contains("ResultItem/Level: Lv.2", screen);
        Assert.Contains("ResultItem/Exp: 20/150", screen);
        // The boost adds 150 to the base 300, so the stored gold rises by 450 in total.
        Assert.Contains("ResultItem/BoostGold: [ffc445]+ 150[-] Gold", screen);
        Assert.Contains("ResultItem/Char1/CharLv: Lv.2", screen);
        // The first hero's bar shows 15 of the 50 exp needed at Lv.2, as 15/50 = 0.3, checked to
        // three decimal places.
        Assert.Equal(15f / 50f, NewGameSceneMgr.instance._FirstChar.transform.Find("Exp_Bar").GetComponent<UISprite>().fillAmount, 3);
        Assert.Contains("ItemName: 골드 450", screen);
        var user = Game.User;
        Assert.Equal(new object[] { gold + 450, 2, 20, "0_1" }, new object[] { user.Gold, user.Level, user.Exp, user.MaxEpStage });
        Assert.Equal(new[] { 2, 15 }, new[] { user.Character("character_001_D_N").Lv, user.Character("character_001_D_N").Exp });
        Assert.Equal(new[] { 1, 20 }, new[] { user.Character("character_002_S_N").Lv, user.Character("character_002_S_N").Exp });

        // Closing the item panel brings up ResultPopup, and NextStage from there loads stage 2 in
        // GameScene.
        Game.Run("send NewGameSceneMgr ResultItemDisable", "wait 1");
        Assert.Contains("ResultPopup/back/EpStageNum_Label: 스테이지1", Game.Screen);
        Game.Run("send ResultInfoMgr NextStage", "wait 2");
        Assert.Equal("GameScene", Player.SceneName);
        Assert.Contains("StartPopup/EpStageInfoback/Stage: 스테이지2", Game.Screen);
    }

    [Fact]
    public void J19_AtTheTopLevelAWinStillStoresHeroExpAndDrops()
    {
        // With the user at level 30 and no gold boost, the gold is the plain 300 and the hero
        // still reaches Lv.2 with 15 exp, the same as in the previous test.
        EnterStage(1, u =>
        {
            u.Level = 30;
            u.Character("character_001_D_N").Exp = 30;
        });
        string screen = Fight(60);
        Assert.Contains("ItemName: 골드 300", screen);
        Assert.Equal(new[] { 2, 15 }, new[] { Game.User.Character("character_001_D_N").Lv, Game.User.Character("character_001_D_N").Exp });
    }

    [Fact]
    public void J19_AnOwnedCharacterDropTurnsIntoStonesAndReplayRestarts()
    {
        int summoner = 0;
        EnterStage(3, u =>
        {
            // Setting "0_2" unlocks stage 3. Owning character_010_D_N turns its drop into a
            // duplicate.
            u.MaxEpStage = "0_2";
            u.Characters.Add(new OwnedCharacter { Code = "character_010_D_N" });
            summoner = u.Summoner;
        });
        string screen = Fight(80);
        Assert.Contains("ResultItem/AddGold: [ffc445]+ 500[-] Gold", screen);
        Game.Run("send NewGameSceneMgr ResultItemDisable", "wait 1");
        // The stone popup appears only after the item panel is closed, and OK adds the 10 summon
        // stones to the stored user.
        Assert.Contains("StonePopup/Popup/Message: 이미 보유한 캐릭터 입니다.\\n 획득한 캐릭터는 자동 분해 됩니다. 소환석 10개를 획득했습니다.", Game.Screen);
        Game.Run("send StoneResultPopup OnClickOkBtn", "wait 1");
        Assert.Equal(summoner + 10, Game.User.Summoner);
        Assert.Equal("0_3", Game.User.MaxEpStage);
        Assert.Contains("ResultPopup/back/EpStageNum_Label: 스테이지3", Game.Screen);
        // ReplayStage loads the same stage 3 again.
        Game.Run("send ResultInfoMgr ReplayStage", "wait 2");
        Assert.Contains("StartPopup/EpStageInfoback/Stage: 스테이지3", Game.Screen);
    }

    [Fact]
    public void J20_OptionsPauseTheBattleSetTheSoundAndLeaveForTheLobby()
    {
        EnterStage();
        // Opening the options sets timeScale to 0. The unchanged hp after a 5 second wait shows
        // that no attacks were made in that time.
        Game.Run("send Ingameoption btnOption Option");
        Assert.Equal(0f, Time.timeScale);
        float[] hp = Battle.c_BattleCharacter.Select(c => c.hp).ToArray();
        Game.Run("wait 5");
        Assert.Equal(hp, Battle.c_BattleCharacter.Select(c => c.hp));
        Game.Run("send Ingameoption BtnBGM_off", "send Ingameoption BtnSFX_on");
        // The sound buttons store their state in PlayerPrefs as 0 or 1 and also turn off the sound
        // manager's BGM flag.
        Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("SFX") });
        Assert.False(Singleton<GameManager>.Instance.bdFramework.soundManager.useBGM);
        // Exit sets timeScale back to 1, so over the next 5 seconds the enemies wear down the
        // heroes' hp.
        Game.Run("send Ingameoption Exit", "wait 5");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(hp, Battle.c_BattleCharacter.Select(c => c.hp));
        Game.Run("send Ingameoption GotoLoby", "wait 3");
        Assert.Equal("LobbyScene", Player.SceneName);
    }

    /// <summary>The weapon roll of the hero in lane loc fixed at factor, so damage is exact.</summary>
    static void FixRoll(int loc, float factor)
    {
        // The lane index 0 to 2 is mapped to the hero's position constant, which indexes the
        // equipment array.
        int pos = new[] { Constants.CharPos_0, Constants.CharPos_1, Constants.CharPos_2 }[loc];
        var equip = NewGameSceneMgr.instance.characterMgr.c_CharacterEquip[pos];
        // With the minimum and maximum attack equal, every roll returns exactly factor.
        equip.w_minAtk = equip.w_maxAtk = factor;
    }

    /// <summary>
    /// The damage is truncated to an int first, then reduced by def/(350+def) percent and truncated
    /// again. For example, damage 100 against def 350 gives 350/700*100 = 50 percent, so the result
    /// is 50; against def 0 the damage is unchanged.
    /// </summary>
    static int AfterDefence(float damage, int def) { return (int)((int)damage * ((100 - def / (350f + def) * 100) * 0.01f)); }

    [Fact]
    public void NormalHitsLandUnlessDodgedAndScaleWithMergedBlocksAndDefence()
    {
        EnterStage();
        FixRoll(0, 10);
        var hero = Battle.c_BattleCharacter[0];
        var enemy = Battle.c_BattleEnemy[0];
        // Indexed by the number of merged blocks, so index 0 is never used. For example, atk 5
        // with two blocks and a roll of 10 gives 5*1.5*10 = 75 before defence.
        float[] multiplier = { 0, 1f, 1.5f, 2.2f };
        for (int blocks = 1; blocks <= 3; blocks++)
        {
            float hp = enemy.hp;
            Battle.shortCharAttack(Constants.CharLocation_0, blocks);
            int dealt = AfterDefence(hero.atk * multiplier[blocks] * 10, enemy.Def);
            Assert.Equal(hp - dealt, enemy.hp);
            Assert.Contains("Enemies/E_1/Damage_Label: " + dealt, Game.Screen);
        }
        // The dodge is set above 100 plus the hero's accuracy, and the test expects the hit to
        // miss, leaving hp where it was.
        enemy.dodge = 101 + hero.accuracy;
        float before = enemy.hp;
        Battle.shortCharAttack(Constants.CharLocation_0, 1);
        Assert.Equal(before, enemy.hp);
    }

    [Fact]
    public void AnOffHandAddsItsStatsWhereverItStandsInTheWeaponTable()
    {
        // The seed gives the second hero an off-hand shield. Init runs again because the first
        // pass happened before the scene's weapon table was loaded.
        var mgr = EnterStage(1, u => u.Character("character_002_S_N").Weapon2Code = "weapon_shield_01");
        mgr.characterMgr.Init(mgr); // again, now that the scene's weapon table has arrived
        var equip = mgr.characterMgr.c_CharacterEquip.First(e => e != null && e.weapon_2_code == "weapon_shield_01");
        Assert.Equal(new[] { 50f, 10f, 2f }, new[] { equip.w_statHp, equip.w_statDef, equip.w_atkspeed });
    }

    [Fact]
    public void AnAreaAttackReducesTheSameDamageByEachEnemysDefence()
    {
        EnterStage();
        // Killing the only first-wave enemy moves the stage on to wave 2, which has at least the
        // two enemies this test hits.
        Battle.c_BattleEnemy[0].hp = 0;
        Battle.EnemyDieCheck();
        Game.Run("wait 0.5");
        Assert.Contains("Top/Wave: 2 / 2", Game.Screen);
        FixRoll(2, 10);
        var first = Battle.c_BattleEnemy[0];
        var second = Battle.c_BattleEnemy[1];
        // This is the raw damage for a three-block attack, ×2.2 with the fixed roll of 10, from
        // the hero in the third lane. Each enemy then takes this value reduced by its own defence.
        float hp0 = first.hp, hp1 = second.hp, raw = Battle.c_BattleCharacter[2].atk * 2.2f * 10;
        Battle.shortCharAttack(Constants.CharLocation_2, 3);
        Assert.Equal(hp0 - AfterDefence(raw, first.Def), first.hp);
        Assert.Equal(hp1 - AfterDefence(raw, second.Def), second.hp);
    }

    [Fact]
    public void ClearingTheLastWaveWinsTheStage()
    {
        EnterStage();
        for (int wave = 1; wave <= 2; wave++)
        {
            Assert.Contains("Top/Wave: " + wave + " / 2", Game.Screen);
            // Zeroing every enemy's hp and calling EnemyDieCheck ends the wave. The 0.5 second
            // wait lets the next wave spawn or the clear image appear.
            foreach (var enemy in Battle.c_BattleEnemy) enemy.hp = 0;
            Battle.EnemyDieCheck();
            Game.Run("wait 0.5");
        }
        Assert.Equal("STAGE CLEAR", NewGameSceneMgr.instance.StageClearImg.spriteName);
        // The result items appear 1.5 seconds after STAGE CLEAR and show 30 exp for stage 1.
        Game.Run("wait 1.5");
        Assert.Contains("ResultItem/AddExp: [ffc445]+ 30[-] EXP", Game.Screen);
    }

    [Fact]
    public void AWaveOfTwoEnemiesTakesTheFirstTwoBattleSlots()
    {
        EnterStage(3, u => u.MaxEpStage = "0_2");
        var rows = EpisodeData.Instance._stage_monster_1.FindAll(m => m.stage == 3);
        try
        {
            // Each stage 3 monster row is set to a wave count of 2. The finally block restores 3
            // so the shared table stays unchanged for other tests.
            rows.ForEach(m => m.wave_count = 2);
            foreach (var enemy in Battle.c_BattleEnemy) enemy.hp = 0;
            Battle.EnemyDieCheck();
            Game.Run("wait 0.5");
            Assert.Contains("Top/Wave: 2 / 2", Game.Screen);
            int[] pos = { Constants.EnemyPos_0, Constants.EnemyPos_1, Constants.EnemyPos_2 };
            int[] location = { Constants.EnemyLocation_0, Constants.EnemyLocation_1, Constants.EnemyLocation_2 };
            // Exactly two enemy position constants are in use, which means 0 or higher, and sorted
            // by position they fill battle locations 0 and 1.
            Assert.Equal(2, pos.Count(p => p >= 0));
            Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 3).Where(x => pos[x] >= 0).OrderBy(x => pos[x]).Select(x => location[x]));
        }
        finally { rows.ForEach(m => m.wave_count = 3); }
    }

    [Fact]
    public void SkillBuffsUnderAHundredPercentRaiseTheirOwnStatAndEndOnTime()
    {
        EnterStage();
        var leon = Battle.c_BattleCharacter[0];
        float def = leon.def;
        // The first hero's first skill raises defence by 30 percent, and the value is back at its
        // base after 5.5 seconds.
        Battle.UseSkill(Constants.CharLocation_0, 0);
        Assert.Equal(def * 1.3f, leon.def);
        Game.Run("wait 5.5");
        Assert.Equal(def, leon.def);

        var kyle = Battle.c_BattleCharacter[2];
        // The third hero's first skill is given a Dex buff of 50, of type 0, lasting 3 seconds.
        // The test expects attack to become 1.5 times dex while defence stays unchanged.
        kyle.buff1_0 = (int)SkillManager.CharBuff.c_Dex;
        kyle.buff1_value_0 = 50;
        kyle.buff_type_0 = 0;
        kyle.buff_time_0 = 3;
        float kyleDef = kyle.def;
        Battle.UseSkill(Constants.CharLocation_2, 0);
        Assert.Equal(kyle.dex * 1.5f, kyle.atk);
        Assert.Equal(kyleDef, kyle.def);
        Game.Run("wait 3.5");
        Assert.Equal(kyle.dex, kyle.atk);

        // The second skill's set reads its own second and third buffs.
        leon.buff1_1 = (int)SkillManager.CharBuff.c_Gauge;
        // The second skill's first buff is a gauge buff of 0. Its second and third buffs are both
        // Dex at 50, and the expected attack is dex×1.5 with defence back at its base.
        leon.buff1_value_1 = 0;
        leon.buff2_1 = leon.buff3_1 = (int)SkillManager.CharBuff.c_Dex;
        leon.buff2_value_1 = leon.buff3_value_1 = 50;
        leon.buff_type_1 = 0;
        Battle.UseSkill(Constants.CharLocation_0, 1);
        Assert.Equal(leon.dex * 1.5f, leon.atk);
        Assert.Equal(def, leon.def);
    }

    [Fact]
    public void PartyGaugeAndSelfHealReachTheHeroAtPositionZero()
    {
        EnterStage();
        Assert.Equal(0, Constants.CharPos_0);
        float[] gauge = Battle.c_BattleCharacter.Select(c => c.FeverGauge).ToArray();
        // Every hero's fever gauge rises by exactly 10.
        Battle.AllCharExGuageAdd(10);
        Assert.Equal(gauge.Select(g => g + 10), Battle.c_BattleCharacter.Select(c => c.FeverGauge));

        var leon = Battle.c_BattleCharacter[0];
        leon.hp = 100;
        leon.recovery_0 = 30;
        // A recovery of type 0 heals the caster itself.
        leon.recovery_type_0 = 0;
        Battle.UseSkill(Constants.CharLocation_0, 0);
        Assert.True(leon.hp > 100);

        // With the first hero gone, the lowest-hp heal goes to the third hero when its bar is below the centre's.
        var mgr = NewGameSceneMgr.instance;
        // With the first hero hidden and the bars at 0.8 for the centre hero and 0.5 for the third
        // hero, the heal of type 2 is expected to reach the third hero.
        mgr._Character[Constants.CharPos_0].SetActive(false);
        mgr._Character[Constants.CharPos_1].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 0.8f;
        mgr._Character[Constants.CharPos_2].transform.Find("Hp").GetComponent<UISprite>().fillAmount = 0.5f;
        var kyle = Battle.c_BattleCharacter[2];
        kyle.hp = 100;
        kyle.recovery_0 = 30;
        kyle.recovery_type_0 = 2;
        Battle.UseSkill(Constants.CharLocation_2, 0);
        Assert.True(kyle.hp > 100);
    }

    static GameObject Icon(string name)
    {
        // The search includes inactive children, so an icon that is hidden can still be found and
        // its state checked. The first Transform with a matching name is returned.
        return NewGameSceneMgr.instance._Character[Constants.CharPos_0].GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    [Theory]
    [InlineData(Enums.ConditionType.Condition_Sturn, "c_stun")]
    [InlineData(Enums.ConditionType.Condition_Fear, "c_fear")]
    [InlineData(Enums.ConditionType.Condition_Burns, "c_burn")]
    public void AnEnemyConditionShowsOnItsTargetUntilItsTimeRunsOut(Enums.ConditionType condition, string icon)
    {
        EnterStage();
        EnemySkill enemy = NewGameSceneMgr.instance.EnemyScript_0.GetComponent<EnemySkill>();
        enemy.StartCoroutine(enemy.AddCondition(0.5f, 0.1f, 100, (int)condition, 2, 0));
        Game.Run("wait 0.3");
        enemy._bAttackchk = false;
        Game.Run("wait 0.5");
        // The icon is shown 0.8 seconds after the condition starts and is hidden again 3 seconds
        // later.
        Assert.True(Icon(icon).activeInHierarchy);
        Game.Run("wait 3");
        Assert.False(Icon(icon).activeInHierarchy);
    }

    [Fact]
    public void AnHpPercentAttackWaitsForTheEnemysFirstTarget()
    {
        EnterStage();
        var hero = Battle.c_BattleCharacter[0];
        float hp = hero.hp;
        // Waits up to 2 seconds for the first hero to take a hit, so the enemy already has a
        // target before the hp percent attack starts.
        for (int i = 0; i < 40 && hero.hp == hp; i++) Game.Run("wait 0.05");
        hp = hero.hp;
        var enemy = NewGameSceneMgr.instance.EnemyScript_0;
        enemy.DataIndex = -1;
        enemy.GetComponent<EnemySkill>().StartCoroutine(enemy.GetComponent<EnemySkill>().HpPerDamageAtk(0, 0.1f, 0.5f, 0));
        Game.Run("wait 1.5");
        // After 1.5 seconds the hero's hp must be below 40 percent of its value when the attack
        // started.
        Assert.True(hero.hp < hp * 0.4f);
    }

    [Fact]
    public void AnObstacleBlockTakesThreeTapsToClear()
    {
        var mgr = EnterStage();
        var notes = UnityEngine.Object.FindObjectOfType<NewNotManager>();
        // Taps the left lane from the top row (y = 532) down to the bottom row (y = 0) to clear it
        // before new blocks are set.
        for (int y = 4; y >= 0; y--) Game.Run("send UICamera Tap -180 " + y * 133, "wait 0.01");
        mgr.L_SetBlockType();
        Game.Run("wait 2.5");
        // The first TAP-type note in the left lane after the refill is the one treated as the
        // obstacle.
        NewNote obstacle = notes.Left_Note.First(n => n.eType == NewNote.NOTETYPE.TAP);
        string tap = "send UICamera Tap -180 " + obstacle.transform.position.y;
        // Two taps change the obstacle's outline to disblock02 and leave it in the lane, and the
        // third tap removes it.
        Game.Run(tap, "wait 0.01", tap);
        Assert.Equal("disblock02", obstacle.OutLineImg.spriteName);
        Assert.Contains(obstacle, notes.Left_Note);
        Game.Run(tap);
        Assert.DoesNotContain(obstacle, notes.Left_Note);
    }

    [Fact]
    public void EveryGradeOfAHeroPlaysItsOwnCutIn()
    {
        var mgr = EnterStage();
        var cutIns = Singleton<GameManager>.Instance.skelCutScene;
        foreach (string code in new[] { "character_014_S_R", "character_014_S_U", "character_014_S_L" })
            cutIns[code] = Resources.Load("cutscene/" + code + "_SkeletonData") as SkeletonDataAsset;
        // Includes inactive children, because the cut-in object is not shown outside fever.
        SkeletonAnimation cutIn = UnityEngine.Object.FindObjectOfType<CutSceneManager>().GetComponentInChildren<SkeletonAnimation>(true);
        foreach (string code in new[] { "character_014_S_R", "character_014_S_U", "character_014_S_L" })
        {
            mgr._fevercutscene.setFeverCharCode(code);
            Assert.Equal(code + "_SkeletonData", cutIn.skeletonDataAsset.name);
        }
    }

    [Fact]
    public void ACastingBlockFiresWhenHeldUntilItsGaugeIsFull()
    {
        EnterStage();
        var notes = UnityEngine.Object.FindObjectOfType<NewNotManager>();
        // Looks for a CASTING_1 note in either lane that is at index 0 and not already held.
        Func<NewNote> casting = () => notes.Left_Note.Concat(notes.Right_Note)
            .FirstOrDefault(n => n.eType == NewNote.NOTETYPE.CASTING_1 && !n.isDown && n.IndexNum == 0);
        // Up to 40 passes tap the two bottom rows of each lane, bringing new blocks down until a
        // casting block reaches the bottom.
        for (int i = 0; i < 40 && casting() == null; i++)
            foreach (int x in new[] { -180, 0, 180 }) Game.Run("send UICamera Tap " + x + " 0", "wait 0.1", "send UICamera Tap " + x + " 133", "wait 0.1");
        NewNote block = casting();
        string at = block.transform.position.x + " 0";
        // A 0.5 second hold followed by a release leaves the gauge at 0. Only the later 1.1 second
        // hold fires the block, which deactivates it and lowers the enemies' total hp.
        Game.Run("wait 0.2", "send UICamera Press " + at, "wait 0.5", "send UICamera Release", "wait 0.1");
        Assert.Equal(0f, block.GageBar.value);
        float hp = Battle.c_BattleEnemy.Sum(e => e.hp);
        Game.Run("send UICamera Press " + at, "wait 1.1", "send UICamera Release");
        Assert.False(block.gameObject.activeSelf);
        Assert.True(Battle.c_BattleEnemy.Sum(e => e.hp) < hp);
    }

    [Fact]
    public void DroppedWeaponsArmourPiecesAndGemsAreStored()
    {
        var mgr = EnterStage();
        // Includes inactive icons. Each Init call takes an item code and a count, and the one
        // second wait lets the drops be stored.
        ResultItemCtrl[] icons = mgr.Locker.GetComponentsInChildren<ResultItemCtrl>(true);
        icons[0].Init(mgr, "weapon_sword_02", 1);
        icons[1].Init(mgr, "armor_heavy_02", 1);
        icons[2].Init(mgr, "character_012_A_N", 1);
        icons[3].Init(mgr, "item_m_05", 3);
        Game.Run("wait 1");
        var user = Game.User;
        WeaponItem weapon = user.Weapons.Single(w => w.Code == "weapon_sword_02");
        // The weapon and armour stats are rolled, so only their ranges are checked. A character
        // drop is stored as a puzzle piece whose code starts with the character's code.
        Assert.InRange(weapon.MinDamage, 12, 16);
        Assert.InRange(weapon.MaxDamage, 18, 22);
        Assert.InRange(user.Armors.Single(a => a.Code == "armor_heavy_02").Armor, 54, 66);
        Assert.Single(user.Puzzles, p => p.Code.StartsWith("character_012_A_N_"));
        Assert.Equal(3, user.Count(user.Materials, "item_m_05"));
    }
}
