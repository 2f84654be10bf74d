/*
 * Shows the blacksmith rank, one making job and one smelting job, all read from JSON held on a
 * User object (userData, bsMaking, bsSmelting). Init must run before BasicSetting or any button
 * handler, since every method reads the user and scene references it stores. The BS_ methods copy
 * server data into labels, sprites and remaining-second fields and start once-per-second
 * InvokeRepeating tickers. Those tickers count down and start completion coroutines that call User
 * request coroutines. Button handlers share the scene's isClick flag as a lock, released on most
 * paths by a popup callback or a coroutine's end.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using System;

public class BlackSmith : MonoBehaviour {
    /// <summary>
    /// Scene object supplying the shared isClick lock, popups, the diamond cost calculator, the
    /// shorten item counters and the rank views.
    /// </summary>
    private BlackSmithScene blackSmith;
    /// <summary>
    /// Source of all server data; its request coroutines refresh userData, bsMaking and bsSmelting,
    /// which this class reads right after yielding on them.
    /// </summary>
    private User user;

    [SerializeField] private UILabel lbRankLevel;   // 현재 장인 레벨
    [SerializeField] private UIProgressBar pbRankGage;  // 경험치 바
    [SerializeField] private UILabel lbRankCurrentExp;  // 현재 장인 경험치
    [SerializeField] private UILabel lbRankNextExp; // 다음 장인 경험치

    [SerializeField] private UISprite spSkill_1;   // 현재 스킬 이미지
    [SerializeField] private UISprite spSkill_2;
    [SerializeField] private UISprite spSkill_3;
    [SerializeField] private UILabel lbSkill_1;    // 현재 스킬 수치
    [SerializeField] private UILabel lbSkill_2;
    [SerializeField] private UILabel lbSkill_3;

    [SerializeField] private UILabel lbRank;

    [SerializeField] private GameObject goMakingOn;
    [SerializeField] private GameObject goMakingOff;
    [SerializeField] private UISprite spMakingItem; // 제작 장비 아이템 이미지
    [SerializeField] private UISprite spMakingGrade;    // 제작 장비 아이템 등급
    [SerializeField] private UILabel lbMakingTitle;     // 제작 장비 아이템 제목
    [SerializeField] private UILabel lbMakingSubtitle;  // 제작 장비 아이템 설명
    [SerializeField] private UILabel lbMakingType;  
    [SerializeField] private UILabel lbMakingSub_1; // 제작 장비 아이템 수치 타입
    [SerializeField] private UILabel lbMakingSub_1_Info; // 제작 장비 아이템 수치 양
    [SerializeField] private UILabel lbMakingSub_2;     // 제작 장비 아이템 수치 타입
    [SerializeField] private UILabel lbMakingSub_2_Info; // 제작 장비 아이템 수치 양
    [SerializeField] private UIProgressBar pbMakingGage;    // 제작 게이지
    [SerializeField] private UILabel lbMakingTime;  // 제작 시간
    [SerializeField] private GameObject goMakingIng;
    [SerializeField] private GameObject goMakingComplete;

    [SerializeField] private GameObject goSmeltingOn;
    [SerializeField] private GameObject goSmeltingOff;
    [SerializeField] private UISprite spSmeltingItem;   // 제련 장비 아이템 이미지
    [SerializeField] private UISprite spSmeltingGrade;  // 제련 장비 아이템 등급
    [SerializeField] private UILabel lbSmeltingTitle;   // 제련 장비 아이템 제목
    [SerializeField] private UILabel lbSmeltingSubtitle;    // 제련 장비 아이템 설명
    [SerializeField] private UILabel lbSmeltingType;    
    [SerializeField] private UILabel lbSmeltingSub_1;   // 제련 장비 아이템 수치 타입
    [SerializeField] private UILabel lbSmeltingSub_1_Info;   // 제련 장비 아이템 수치 양
    [SerializeField] private UILabel lbSmeltingSub_2;     // 제련 장비 아이템 수치 타입
    [SerializeField] private UILabel lbSmeltingSub_2_Info; // 제련 장비 아이템 수치 양
    [SerializeField] private UIProgressBar pbSmeltingGage;  // 제련 게이지
    [SerializeField] private UILabel lbSmeltingTime;    // 제련 시간
    [SerializeField] private GameObject goSmeltingIng;
    [SerializeField] private GameObject goSmeltingComplete;

    /// <summary>
    /// Filled from blacksmith_level by BS_RankUp; BtnRank refuses to act once it reaches 10.
    /// </summary>
    [HideInInspector] public int rank_lv;

    public bool isMaking;    // 제작 중인지 여부
    public bool isSmelting;  // 제련 중인지 여부
    /// <summary>
    /// Only recomputed when no rank upgrade is running, so it keeps its previous value while
    /// isRankUpgrade is true.
    /// </summary>
    private bool isPossibleRank;    // 장인 경험치 만렙 (랭크업 시도)
    private bool isRankUpgrade; // 장인 업그레이드 중인지 여부

    /// <summary>
    /// Parts of an item code split on '_'; only the first part is used, to choose between the
    /// weapon and armor branches. BS_Making, BS_Smelting and both collect coroutines overwrite it
    /// before reading it.
    /// </summary>
    private string[] cut;

    /// <summary>
    /// All six timer fields hold seconds; each ticker subtracts one per call.
    /// </summary>
    private float making_total_time;    // 제작 총 시간
    private float making_remain_time;   // 제작 남은 시간
    private float smelting_total_time;  // 제련 총 시간
    private float smelting_remain_time; // 제련 남은 시간
    private float rank_total_time;      // 장인 랭크업 총 시간
    private float rank_remain_time;     // 장인 랭크업 남은 시간

    /// <summary>
    /// Scratch values shared by the three tickers; each ticker sets all three before formatting its
    /// label, so one ticker never reads another's numbers.
    /// </summary>
    private int hour;
    private int min;
    private int second;

    private float rank_current_exp; // 장인 현재 경험치
    private float rank_next_exp;    // 장인 다음 경험치

    /// <summary>
    /// Must be called before anything else, since every other method dereferences blackSmith or
    /// user.
    /// </summary>
    public void Init(BlackSmithScene _scene, User _user) {
        blackSmith = _scene;
        user = _user;
    }

    /// <summary>
    /// Refreshes all three panels from the current server data. BS_RankUp, BS_Making and
    /// BS_Smelting already start their own tickers, and the IsInvoking guards below mean repeated
    /// calls never add a second ticker for the same job.
    /// </summary>
    public void BasicSetting() {
        BS_RankUp();
        BS_Making();
        BS_Smelting();
        
        if(isMaking && !IsInvoking("Second_To_Making")) {   // 제작 중일 때 Invoke가 등록되지 않았을 때
            InvokeRepeating("Second_To_Making", 0f, 1f);
        }
        if(isSmelting && !IsInvoking("Second_To_Smelting")) {   // 제련 중일 때 Invoke가 등록되지 않았을 때
            InvokeRepeating("Second_To_Smelting", 0f, 1f);
        }  
    }

    /// <summary>
    /// When userData is null, nothing is updated and the labels keep their old values.
    /// </summary>
    public void BS_RankUp() {
        if( user.userData != null) {
            lbRankLevel.text = user.userData["blacksmith_level"].Value;
            rank_lv = user.userData["blacksmith_level"].AsInt;
            rank_current_exp = user.userData["blacksmith_exp"].AsFloat;
            lbRankCurrentExp.text = rank_current_exp.Comma3Format();
            rank_next_exp = user.userData["exp"].AsFloat;
            lbRankNextExp.text = rank_next_exp.Comma3Format();
            // Gauge is the fraction of the level filled, e.g. 300 of 1200 exp gives 0.25.
            pbRankGage.value = rank_current_exp / rank_next_exp;

            isRankUpgrade = user.userData["isUpgrade"].AsBool;

            // While an upgrade runs, lbRank is overwritten each second by Second_To_Rank, whose
            // first call happens at once because of the zero delay.
            if(isRankUpgrade) {
                rank_total_time = user.userData["total_time"].AsFloat;
                rank_remain_time = user.userData["remain_time"].AsFloat;

                if(isRankUpgrade && !IsInvoking("Second_To_Rank")) {
                    InvokeRepeating("Second_To_Rank", 0f, 1f);
                }
            }
            else {
                lbRank.text = "랭크업";
                // Compares integer values, while the gauge above uses floats, so fractional exp is
                // dropped for this check.
                if(user.userData["blacksmith_exp"].AsInt >= user.userData["exp"].AsInt) {
                    isPossibleRank = true;
                }
                else {
                    isPossibleRank = false;
                }
            }

            lbSkill_1.text = user.userData["skill_1"].Value;
            lbSkill_2.text = user.userData["skill_2"].Value;
            lbSkill_3.text = user.userData["skill_3"].Value;
        }
    }

    /// <summary>
    /// Chooses between paying diamonds to finish a running upgrade, opening the rank-up view, or
    /// warning that exp is short.
    /// </summary>
    public void BtnRank() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;

        // At level 10 or above the method releases the click lock and does nothing else.
        if(rank_lv >= 10) {
            blackSmith.isClick = false;
            return;
        }

        // GetUseDia turns the remaining seconds, truncated to int, into a diamond count. On
        // confirm, the local diamond total is reduced before the server request is made with that
        // count.
        if(isRankUpgrade) {
            int count = blackSmith.GetUseDia((int)rank_remain_time);

            blackSmith.showPopup.Show(count+"개의 다이아를 사용하여 완료하겠습니까?", (bool ok) => {
                if(ok) {
                    if(ServerData.dia >= count) {
                        ServerData.dia -= count;
                        StartCoroutine(Rank_After_Complete(count));
                    }
                    else {
                        blackSmith.Delay_ShowPopup("다이아가 부족합니다.");
                    }
                }
            },(bool no) => {
                // Only the decline callback releases the lock here; the confirm path leaves it
                // set.
                blackSmith.isClick = false;
            });
        }
        else if(isPossibleRank) {
            // The next level is parsed from the label text, which BS_RankUp filled from
            // blacksmith_level, so the label must hold a plain integer.
            blackSmith.rank.Rank_Show(int.Parse(lbRankLevel.text)+1);
        }
        else {
            blackSmith.showPopup.Show("경험치가 부족합니다. 경험치를 모두 채운 후 시도해주세요.",(bool ok) => {
                blackSmith.isClick = false;
            },null);
        }
    }

    /// <summary>
    /// Waits for the instant rank completion request, redraws the rank panel from the refreshed
    /// userData, shows the new level and then reports success to the caller.
    /// </summary>
    public System.Collections.IEnumerator Rank_Instant_Complete(string _param, Action<bool> complete) {
        yield return StartCoroutine(user.Set_BS_Instant_RankComplete(_param));
        BS_RankUp();
        blackSmith.rank_Level.LevelUp_Show(user.userData["blacksmith_level"].Value);
        complete(true);
    }

    /// <summary>
    /// Waits for the request that starts an upgrade, redraws the panel, then starts the rank ticker
    /// even if BS_RankUp did not, because isUpgrade may not yet be read as true.
    /// </summary>
    public System.Collections.IEnumerator Rank_Before_Complete(string _param, Action<bool> complete) {
        yield return StartCoroutine(user.Set_BS_Before_RankComplete(_param));
        BS_RankUp();

        rank_total_time = user.userData["total_time"].AsFloat;
        rank_remain_time = user.userData["remain_time"].AsFloat;

        if(!IsInvoking("Second_To_Rank")) {
            InvokeRepeating("Second_To_Rank", 0f, 1f);
        }
        complete(true);
    }

    /// <summary>
    /// Decrements and redraws the rank countdown without zero padding: 3725 becomes 3724, shown as
    /// 1:2:4 (3724/3600 = 1, 124/60 = 2, 124%60 = 4).
    /// </summary>
    private void Second_To_Rank() {
        if(rank_remain_time != 0)
            rank_remain_time--;
        hour = (int)rank_remain_time/3600;
        min = ((int)rank_remain_time%3600)/60;
        second = ((int)rank_remain_time%3600)%60;
        lbRank.text = hour+":"+min+":"+second;

        // At zero the ticker stops itself and completes the upgrade with zero diamonds.
        if(rank_remain_time <= 0) {
            CancelInvoke("Second_To_Rank");
            StartCoroutine(Rank_After_Complete(0));           
        }
    }

    /// <summary>
    /// _dia is 0 when the timer ran out on its own and the diamond count when the player paid. A
    /// ticker that ran out stops itself before the request.
    /// </summary>
    private System.Collections.IEnumerator Rank_After_Complete(int _dia) {
        string param = "&dia="+_dia;
        yield return StartCoroutine(user.Set_BS_After_RankComplete(param));

        // Repeated here because on the paid path the ticker is still running when this coroutine
        // starts.
        CancelInvoke("Second_To_Rank");   
        BS_RankUp();     
        // Reads the level after BS_RankUp has redrawn from the refreshed data, so the popup shows
        // the new level.
        blackSmith.rank_Level.LevelUp_Show(user.userData["blacksmith_level"].Value);
    }

    /// <summary>
    /// Draws the making slot from bsMaking. A code whose first part is neither weapon nor armor
    /// leaves the atlas and stat labels as they were. A rating other than 0 to 3 leaves the grade
    /// sprite and title colour unchanged.
    /// </summary>
    public void BS_Making() {
        isMaking = user.bsMaking["result"].AsBool;

        if(isMaking) {
            cut = user.bsMaking["code"].Value.Split('_');

            if(cut[0].Equals("weapon")) {
                // The full code doubles as the sprite name inside the atlas chosen here.
                spMakingItem.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;

                lbMakingType.text = "공격력";
                lbMakingType.gameObject.SetActive(true);
                lbMakingSub_1.text = "최소";
                lbMakingSub_1_Info.text = user.bsMaking["min_atk"].AsFloat.Comma3Format();
                lbMakingSub_2.text = "최대";
                lbMakingSub_2_Info.text = user.bsMaking["max_atk"].AsFloat.Comma3Format();
            }
            else if(cut[0].Equals("armor")) {
                spMakingItem.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
                // Armor hides the attack type label that the weapon branch shows.
                lbMakingType.gameObject.SetActive(false);
                lbMakingSub_1.text = "체력";
                lbMakingSub_1_Info.text = user.bsMaking["health"].AsFloat.Comma3Format();
                lbMakingSub_2.text = "방어도";
                lbMakingSub_2_Info.text = user.bsMaking["armor"].AsFloat.Comma3Format();
            }

            spMakingItem.spriteName = user.bsMaking["code"].Value;
            lbMakingTitle.text = user.bsMaking["name"].Value;
            // Rating strings 0 to 3 map to the grade sprites N, R, U and L and to a title colour
            // each.
            if(user.bsMaking["rating"].Value.Equals("0")) {   // 일반
                spMakingGrade.spriteName = "N";
                lbMakingTitle.color = Color.white;
            }
            else if(user.bsMaking["rating"].Value.Equals("1")) {  // 레어
                spMakingGrade.spriteName = "R";
                // Colour channels are written as 0 to 255 values divided by 255, since Unity's
                // Color takes 0 to 1.
                lbMakingTitle.color = new Color(151/255f,189/255f,249/255f);    
            }
            else if(user.bsMaking["rating"].Value.Equals("2")) {  // 에픽
                spMakingGrade.spriteName = "U";
                lbMakingTitle.color = new Color(249/255f,145/255f,186/255f);   
            }
            else if(user.bsMaking["rating"].Value.Equals("3")) {  // 유니크
                spMakingGrade.spriteName = "L";
                lbMakingTitle.color = new Color(255/255f,196/255f,69/255f);   
            }

            lbMakingSubtitle.text = user.bsMaking["info"].Value;
            making_total_time = user.bsMaking["total_time"].AsFloat;
            // Remaining time comes from the server each time this runs, so redrawing also resyncs
            // the countdown.
            making_remain_time = user.bsMaking["remain_time"].AsFloat;

            // Shows the in-progress widgets and hides the finished one; Making_Complete later
            // swaps these two.
            goMakingOn.SetActive(true);
            goMakingIng.SetActive(true);
            goMakingComplete.SetActive(false);
            goMakingOff.SetActive(false);

            if(!IsInvoking("Second_To_Making")) {
                InvokeRepeating("Second_To_Making", 0f, 1f);
            }
        }
        else {
            // No job running: shows the empty slot instead.
            goMakingOn.SetActive(false);
            goMakingOff.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as BS_Making, applied to bsSmelting and the smelting widgets.
    /// </summary>
    public void BS_Smelting() {
        isSmelting = user.bsSmelting["result"].AsBool;

        if(isSmelting) {
            cut = user.bsSmelting["code"].Value.Split('_');

            if(cut[0].Equals("weapon")) {
                spSmeltingItem.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;
                
                lbSmeltingType.text = "공격력";
                lbSmeltingType.gameObject.SetActive(true);
                lbSmeltingSub_1.text = "최소";
                lbSmeltingSub_1_Info.text = user.bsSmelting["min_atk"].AsFloat.Comma3Format();
                lbSmeltingSub_2.text = "최대";
                lbSmeltingSub_2_Info.text = user.bsSmelting["max_atk"].AsFloat.Comma3Format();
            }
            else if(cut[0].Equals("armor")) {
                spSmeltingItem.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
                lbSmeltingType.gameObject.SetActive(false);
                lbSmeltingSub_1.text = "체력";
                lbSmeltingSub_1_Info.text = user.bsSmelting["health"].AsFloat.Comma3Format();
                lbSmeltingSub_2.text = "방어도";
                lbSmeltingSub_2_Info.text = user.bsSmelting["armor"].AsFloat.Comma3Format();
            }

            spSmeltingItem.spriteName = user.bsSmelting["code"].Value;
            lbSmeltingTitle.text = user.bsSmelting["name"].Value;
            if(user.bsSmelting["rating"].Value.Equals("0")) {   // 일반
                spSmeltingGrade.spriteName = "N";
                lbSmeltingTitle.color = Color.white;
            }
            else if(user.bsSmelting["rating"].Value.Equals("1")) {  // 레어
                spSmeltingGrade.spriteName = "R";
                lbSmeltingTitle.color = new Color(151/255f,189/255f,249/255f);    
            }
            else if(user.bsSmelting["rating"].Value.Equals("2")) {  // 에픽
                spSmeltingGrade.spriteName = "U";
                lbSmeltingTitle.color = new Color(249/255f,145/255f,186/255f);   
            }
            else if(user.bsSmelting["rating"].Value.Equals("3")) {  // 유니크
                spSmeltingGrade.spriteName = "L";
                lbSmeltingTitle.color = new Color(255/255f,196/255f,69/255f);   
            }

            lbSmeltingSubtitle.text = user.bsSmelting["info"].Value;
            smelting_total_time = user.bsSmelting["total_time"].AsFloat;
            smelting_remain_time = user.bsSmelting["remain_time"].AsFloat;

            goSmeltingOn.SetActive(true);
            goSmeltingIng.SetActive(true);
            goSmeltingComplete.SetActive(false);
            goSmeltingOff.SetActive(false);

            if(!IsInvoking("Second_To_Smelting")) {
                InvokeRepeating("Second_To_Smelting", 0f, 1f);
            }
        }
        else {
            goSmeltingOn.SetActive(false);
            goSmeltingOff.SetActive(true);
        }
    }

    /// <summary>
    /// Counts the making job down once per second. The gauge shows the fraction left, e.g. 600 of
    /// 1800 seconds gives 0.33, so it empties as time passes.
    /// </summary>
    private void Second_To_Making() {
        if(making_remain_time != 0)
            making_remain_time--;

        hour = (int)making_remain_time/3600;
        min = ((int)making_remain_time%3600)/60;
        second = ((int)making_remain_time%3600)%60;
            
            
        pbMakingGage.value = making_remain_time/making_total_time;
        lbMakingTime.text = hour+":"+min+":"+second;

        // On reaching zero the ticker cancels itself and reports completion with zero diamonds.
        if(making_remain_time <= 0) {
            CancelInvoke("Second_To_Making");
            StartCoroutine(Making_Complete(0));           
        }
    }

    /// <summary>
    /// Same countdown as Second_To_Making, for the smelting job.
    /// </summary>
    private void Second_To_Smelting() {
        if(smelting_remain_time != 0)
            smelting_remain_time--;

        hour = (int)smelting_remain_time/3600;
        min = ((int)smelting_remain_time%3600)/60;
        second = ((int)smelting_remain_time%3600)%60;
            
            
        pbSmeltingGage.value = smelting_remain_time/smelting_total_time;
        lbSmeltingTime.text = hour+":"+min+":"+second;

        if(smelting_remain_time <= 0) {
            CancelInvoke("Second_To_Smelting");
            StartCoroutine(Smelting_Complete(0));           
        }
    }

    /// <summary>
    /// _dia is 0 from the ticker and the paid count from BtnMakingInstant. After the server request
    /// the slot shows the finished state, waiting for BtnMakingComplete.
    /// </summary>
    private System.Collections.IEnumerator Making_Complete(int _dia) {
        string param = "&kind=making";
        param += "&dia="+_dia;
        yield return StartCoroutine(user.Set_BS_Before_Complete(param));

        pbMakingGage.value = 0;
        lbMakingTime.text = "00:00:00";

        // Stops the ticker on the paid path, where it was still running.
        CancelInvoke("Second_To_Making");
        goMakingIng.SetActive(false);
        goMakingComplete.SetActive(true);

        // Releases the lock taken by BtnMakingInstant; on the ticker path the lock may already be
        // clear.
        blackSmith.isClick = false;
    }

    /// <summary>
    /// Collects a finished making job, holding the lock until the coroutine releases it or reloads
    /// the scene.
    /// </summary>
    public void BtnMakingComplete() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;
 
        StartCoroutine(_BtnMakingComplete());
    }

    /// <summary>
    /// After the count request, the inventory count is read as userData itself. Collection goes
    /// ahead only below 99 items of that type.
    /// </summary>
    private System.Collections.IEnumerator _BtnMakingComplete() {
        cut = user.bsMaking["code"].Value.Split('_');

        string param = "&type="+cut[0];
        yield return StartCoroutine(user.Get_BS_InventoryCount(param));

        if(user.userData.AsInt < 99) { 
            if(cut[0].Equals("weapon")) {
                param = "&type=weapon&kind=making";
                yield return StartCoroutine(user.Set_BS_After_Complete(param));              
            }
            else if(cut[0].Equals("armor")) {
                param = "&type=armor&kind=making";
                yield return StartCoroutine(user.Set_BS_After_Complete(param));  
            }

            // 경험치 처리
            rank_current_exp = rank_current_exp + user.userData["rank_exp"].AsFloat;
            // Adds the rank exp that the collect request put into userData to the local total, and
            // redraws the gauge before the reload.
            lbRankCurrentExp.text = rank_current_exp.Comma3Format();
            pbRankGage.value = rank_current_exp / rank_next_exp;
            
            // Reloading the Blacksmith scene rebuilds this panel from fresh server data, so
            // isClick is not cleared on this path.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Blacksmith");
        }
        else {
            // Full inventory: the popup's callback is the only place the lock is released.
            blackSmith.showPopup.Show("인벤토리 공간이 부족합니다.",(bool ok) => {
                blackSmith.isClick = false;
            },null);
        }
    }

    /// <summary>
    /// Same as Making_Complete, for the smelting slot.
    /// </summary>
    private System.Collections.IEnumerator Smelting_Complete(int _dia) {
        string param = "&kind=smelting";
        param += "&dia="+_dia;
        yield return StartCoroutine(user.Set_BS_Before_Complete(param));

        pbSmeltingGage.value = 0;
        lbSmeltingTime.text = "00:00:00";

        CancelInvoke("Second_To_Smelting");
        goSmeltingIng.SetActive(false);
        goSmeltingComplete.SetActive(true);

        blackSmith.isClick = false;
    }

    /// <summary>
    /// Collects a finished smelting job the same way BtnMakingComplete does.
    /// </summary>
    public void BtnSmeltingComplete() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;
 
        StartCoroutine(_BtnSmeltingComplete());
    }

    private System.Collections.IEnumerator _BtnSmeltingComplete() {
        cut = user.bsSmelting["code"].Value.Split('_');

        string param = "&type="+cut[0];
        yield return StartCoroutine(user.Get_BS_InventoryCount(param));

        // Smelting collection is allowed only below 50 items of the type, a lower limit than
        // making's 99.
        if(user.userData.AsInt < 50) { 
            if(cut[0].Equals("weapon")) {
                param = "&type=weapon&kind=smelting";
                yield return StartCoroutine(user.Set_BS_After_Complete(param));              
            }
            else if(cut[0].Equals("armor")) {
                param = "&type=armor&kind=smelting";
                yield return StartCoroutine(user.Set_BS_After_Complete(param));  
            }

            // 경험치 처리
            rank_current_exp = rank_current_exp + user.userData["rank_exp"].AsFloat;
            lbRankCurrentExp.text = rank_current_exp.Comma3Format();
            pbRankGage.value = rank_current_exp / rank_next_exp;
            
            UnityEngine.SceneManagement.SceneManager.LoadScene("Blacksmith");
        }
        else {
            blackSmith.showPopup.Show("인벤토리 공간이 부족합니다.",(bool ok) => {
                blackSmith.isClick = false;
            },null);
        }
    }

    /// <summary>
    /// Pays diamonds to finish the making job at once. The cost is fixed from the remaining seconds
    /// at the moment of the press, while the ticker keeps running behind the popup.
    /// </summary>
    public void BtnMakingInstant() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;

        int count = blackSmith.GetUseDia((int)making_remain_time);

        blackSmith.showPopup.Show(count+"개의 다이아를 사용하여 완료하겠습니까?", (bool ok) => {
            if(ok) {
                // The diamond check and deduction are local, made before Making_Complete sends the
                // count to the server.
                if(ServerData.dia >= count) {
                    ServerData.dia -= count;
                    StartCoroutine(Making_Complete(count));
                }
                else {
                    blackSmith.Delay_ShowPopup("다이아가 부족합니다.");
                }
            }
        },(bool no) => {
            blackSmith.isClick = false;
        });
    }

    /// <summary>
    /// Same as BtnMakingInstant, for the smelting job.
    /// </summary>
    public void BtnSmeltingInstant() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;
        
        int count = blackSmith.GetUseDia((int)smelting_remain_time);

        blackSmith.showPopup.Show(count+"개의 다이아를 사용하여 완료하겠습니까?", (bool ok) => {
            if(ok) {
                if(ServerData.dia >= count) {
                    ServerData.dia -= count;
                    StartCoroutine(Smelting_Complete(count));
                }
                else {
                    blackSmith.Delay_ShowPopup("다이아가 부족합니다.");
                }
            }
        },(bool no) => {
            blackSmith.isClick = false;
        });
    }

    /// <summary>
    /// Uses one shorten item from the scene's counter. The making ticker is stopped so it does not
    /// keep counting the old remaining time while the request is pending.
    /// </summary>
    public void BtnMakingShorten() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;

        if(blackSmith.mat_makingShorten > 0) {
            blackSmith.mat_makingShorten--;
            CancelInvoke("Second_To_Making");
            StartCoroutine(_BtnShorten("making"));
        }
        else {
            blackSmith.showPopup.Show("아이템이 없습니다.",(bool ok) => {
                blackSmith.isClick = false;
            },null);
        }
    }

    /// <summary>
    /// Same as BtnMakingShorten, using the smelting item counter and ticker.
    /// </summary>
    public void BtnSmeltingShorten() {
        if(blackSmith.isClick) { return; }
        blackSmith.isClick = true;

        if(blackSmith.mat_smeltingShorten > 0) {
            blackSmith.mat_smeltingShorten--;
            CancelInvoke("Second_To_Smelting");
            StartCoroutine(_BtnShorten("smelting"));
        }
        else {
            blackSmith.showPopup.Show("아이템이 없습니다.",(bool ok) => {
                blackSmith.isClick = false;
            },null);
        }
    }

    /// <summary>
    /// Any sender other than "making" is handled as smelting. Only remaining time is reread, so the
    /// gauge still divides by the old total time.
    /// </summary>
    private System.Collections.IEnumerator _BtnShorten(string _sender) {
        yield return StartCoroutine(user.Set_BS_Shorten(_sender));

        if(_sender.Equals("making")) {
            making_remain_time = user.bsMaking["remain_time"].AsFloat;

            if(!IsInvoking("Second_To_Making")) {
                InvokeRepeating("Second_To_Making", 0f, 1f);
            }
        }
        else {
            smelting_remain_time = user.bsSmelting["remain_time"].AsFloat;

            if(!IsInvoking("Second_To_Smelting")) {
                InvokeRepeating("Second_To_Smelting", 0f, 1f);
            }
        }

        // Released only after the ticker restarts with the shortened time.
        blackSmith.isClick = false;

    }
}
