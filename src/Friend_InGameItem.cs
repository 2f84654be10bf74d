/*
 * Shows one friend's character as a selectable entry and tracks whether it can be used or is
 * cooling down. SetFriendInfo_Sprite must run first: it stores the owning StageWindows and the
 * FriendInfo, picks USE or NOT from OnUse, builds sprites and labels from FriendChar, and sets
 * IsInit last, which Update waits for. During NOT, Update counts FinalTime down each frame and
 * shows it as hh:mm:ss. Once FinalTime drops below zero, Update clears OnUse and Time and reports
 * this through Set_FriendUseTime. Clicks toggle a highlight and tell the same window which friend
 * is selected or cancelled.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Friend_InGameItem : MonoBehaviour {
    #region 캐릭터 정보 체크

    // 사용중인지 대기중인지 체크
    public enum USETYPE {
        USE,    // 일반상태
        NOT     // 쿨타임중
    }
    #endregion

    #region UI 프리팹 컨트롤 변수

    /// <summary>
    /// Set by SetFriendInfo_Sprite; cooldown-end and click handling both call into it, so it must
    /// be set before either happens.
    /// </summary>
    StageWindows stageWindow = null;
    
    [SerializeField]
    private UISprite[] Friend_CharacterImgs = null;
    [SerializeField]
    private UILabel[] FriendInfos = null;
    [SerializeField]
    private GameObject ClickObj = null;
    [SerializeField]
    private GameObject NotUsePan = null;
    [SerializeField]
    private UISprite UseBtnImg = null;
    [SerializeField]
    private UILabel UseLabel = null;
    #endregion
    #region 사용 가능여부에 따른 상태 변수
    public USETYPE eType = USETYPE.USE;
    #endregion

    /// <summary>
    /// Full FriendChar code, kept for the lookup in SetFriendInfo_Label; the three fields below are
    /// pieces cut from it by CutName.
    /// </summary>
    private string OriginName = null;
    private string CharName = null;
    private string CharGrade = null;
    private string CharType = null;

    // 캐릭터 원본 데이타
    private StageWindows.FriendInfo FriendInfo = new StageWindows.FriendInfo();

    Coroutine coTimeCheck = null;
    /// <summary>
    /// Seconds counted down by frame time; set to the negation of info.Time when the entry starts
    /// in cooldown.
    /// </summary>
    float FinalTime;

    bool IsInit = false;

    void Update() {
        if (!IsInit) return;
        if (eType.Equals(USETYPE.USE)) return;
        FinalTime -= Time.deltaTime;
        // 사용중이면, 쿨타임 체크 과정으로 넘어간다.
        if (eType.Equals(USETYPE.NOT)) {
            // Example: FinalTime 3725 gives hour 1.03, min 125/60 = 2.08 and sec 5, shown as
            // 01:02:05 after truncation.
            float hour = FinalTime / 3600.0f;
            float min = (FinalTime % 3600) / 60;
            float sec = (FinalTime % 3600) % 60;
            UseLabel.text = string.Format("{0:00}{1}{2:00}{3}{4:00}",
                (int)hour, ":", (int)min, ":", (int)sec);
            // Falling below zero ends the cooldown: the UI returns to the usable look and the
            // cleared OnUse is pushed to the window under the friend's nickname.
            if(FinalTime < 0) {
                // 쿨타임이 끝나면 사용 가능 상태로 되돌린다.
                eType = USETYPE.USE;
                NotUsePan.SetActive(false);
                UseBtnImg.spriteName = "yellow_s2_but";
                UseLabel.text = "사용가능";
                FriendInfo.OnUse = 0;
                FriendInfo.Time = 0;
                // 사용여부 변수 설정
                stageWindow.Set_FriendUseTime(FriendInfo.UserNickName, FriendInfo.OnUse);
            }
        }
    }

    /// <summary>
    /// Expects at least four '_'-separated parts: with "x_y_S_R", CharName becomes "box_x_y",
    /// CharType "S" and CharGrade "R".
    /// </summary>
    void CutName( string name ) {
        string[] InfoList = name.Split('_');
        if (InfoList.Length.Equals(0)) return;
        CharName = "box_" + InfoList[0] + "_" + InfoList[1];
        CharType = InfoList[2];
        CharGrade = InfoList[3];
    }
    /// <summary>
    /// Coroutine form of the countdown: it polls IsInit every 0.01 s, loops while in NOT, then
    /// applies the same reset Update does. Nothing in the loop changes eType, so the loop ends only
    /// when something else, such as Update, sets USE.
    /// </summary>
    IEnumerator TimeCheck() {
            while (!IsInit)
                yield return new WaitForSeconds(0.01f);
        // 부활시간이 다 될때까지
        while (eType.Equals(USETYPE.NOT)) {
            FinalTime -= Time.deltaTime;
            float hour = FinalTime / 3600.0f;
            float min = (FinalTime % 3600) / 60;
            float sec = (FinalTime % 3600) % 60;
            UseLabel.text = string.Format("{0:00}{1}{2:00}{3}{4:00}",
                (int)-hour, ":", (int)-min, ":", (int)-sec);
            yield return new WaitForSeconds(0.01f);
        }
        eType = USETYPE.USE;
        NotUsePan.SetActive(false);
        UseBtnImg.spriteName = "yellow_s2_but";
        UseLabel.text = "사용가능";
        FriendInfo.OnUse = 0;
        FriendInfo.Time = 0;
        // 사용여부 변수 설정
        stageWindow.Set_FriendUseTime(FriendInfo.UserNickName, FriendInfo.OnUse);
        yield break;
    }

    public StageWindows.FriendInfo GetFriendInfo() {
        return FriendInfo;
    }
    public void SetFriendInfo_Sprite( StageWindows.FriendInfo info, List<StageWindows.CharacterInfos> infoList,StageWindows window) {
        stageWindow = window;
        FriendInfo = info;
        // An OnUse of 0 means usable; any other value starts the entry in cooldown.
        if (info.OnUse.Equals(0)) {
            eType = USETYPE.USE;
            NotUsePan.SetActive(false);
            UseBtnImg.spriteName = "yellow_s2_but";
            UseLabel.text = "사용가능";
        }
        else {
            eType = USETYPE.NOT;
            NotUsePan.SetActive(true);
            UseBtnImg.spriteName = "yellow_s_time_but";
            FinalTime = -info.Time;
        }
        ClickObj.SetActive(false);
        CutName(info.FriendChar);
        OriginName = info.FriendChar;
        string Temp = CharName;
        // Grade appends a letter to the sprite name and picks the frame: "x_y_S_R" ends as
        // "box_x_yb" with rare_line. An unlisted grade adds no letter and leaves index 1
        // unchanged.
        switch (CharGrade) {
            case "N":
                Temp += "a";
                Friend_CharacterImgs[1].spriteName = "normel_line";
                break;
            case "R":
                Temp += "b";
                Friend_CharacterImgs[1].spriteName = "rare_line";
                break;
            case "U":
                Temp += "c";
                Friend_CharacterImgs[1].spriteName = "hero_line";
                break;
            case "L":
                Temp += "d";
                Friend_CharacterImgs[1].spriteName = "legend_line";
                break;
        }
        Friend_CharacterImgs[0].spriteName = Temp;
        switch (CharType) {
            case "D":
                Friend_CharacterImgs[2].spriteName = "tank_";
                break;
            case "S":
                Friend_CharacterImgs[2].spriteName = "healer_";
                break;
            case "A":
                Friend_CharacterImgs[2].spriteName = "dps_";
                break;
        }
        SetFriendInfo_Label(info.UserNickName,info.FriendCharLv,infoList);
        // Set last so Update only runs the countdown once state, sprites and labels are all in
        // place.
        IsInit = true;
    }
    void SetFriendInfo_Label(string nickname, string charlv, List<StageWindows.CharacterInfos> infoList) {
        // 리스트에 가지고 있는 전투 캐릭터 정보 받아오기
        StageWindows.CharacterInfos info = infoList.Find((item) => { return item.Code.Equals(OriginName); });
        FriendInfos[0].text = nickname;
        FriendInfos[3].text = "Lv." + charlv;
        // Name and info are filled only when the match differs from a newly constructed
        // CharacterInfos; otherwise those two labels keep their previous text.
        if (!info.Equals(new StageWindows.CharacterInfos())) {
            FriendInfos[1].text = info.Name;
            FriendInfos[2].text = info.Info;
        }
    }

    // 클릭 여부 강제 실행
    public void SetClickObject(bool IsOn) {
        ClickObj.SetActive(IsOn);
    }

    // 타임체크 루틴을 종료한다.
    public void StopTimeCheck() {
        StopCoroutine(TimeCheck());
    }
    // 친구 클릭 여부
    public void OnClickFriendItem() {
        // 사용 여부에 따른 데이타는 등록안되게 한다.
        if (NotUsePan.activeSelf) return;

        // 캐릭터 선택
        if (ClickObj.activeSelf) {
            // Deselecting sends an empty FriendInfo to the window and restores the usable label;
            // selecting hands over this entry's FriendInfo instead.
            stageWindow.Set_SelectFriendCancel(new StageWindows.FriendInfo());
            ClickObj.SetActive(false);
            UseLabel.text = "사용가능";
        }
        else {
            stageWindow.Set_SelectFriendInfo(FriendInfo);
            ClickObj.SetActive(true);
            UseLabel.text = "선택됨";
        }
    }
}
