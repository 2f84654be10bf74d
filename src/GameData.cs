using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Static values shared by the lobby and in-game scenes. They persist until the app restarts.
/// </summary>
public static class GameData
{
	/// <summary>
	/// 스택데이터 보유한 음표 저장
	/// </summary>
	public static List<ParserData.note> _note_name0_0 = new List<ParserData.note>();
	/// <summary>
	/// One stored note list per lane, numbered 0 to 3.
	/// </summary>
	public static List<ParserData.note> _note_name0_1 = new List<ParserData.note>();
	public static List<ParserData.note> _note_name0_2 = new List<ParserData.note>();
	public static List<ParserData.note> _note_name0_3 = new List<ParserData.note>();
	//나중에 채보 반복 구간때문에 5개음표를 보유하는 기준이 필요해서 생성
	public static List<ParserData.note_fiver> _note_fiver = new List<ParserData.note_fiver>();


	//음표 최대치
	public static int Max_Shot_Note_PoopCount = 6;
    /// <summary>
    /// Each note kind keeps at most 6 notes.
    /// </summary>
    public static int Max_Long_Note_PoopCount = 6;
    public static int Max_Tap_Note_PoopCount = 6;

    //스턴값 세팅
    public static float L_CoolTime = 1.0f;
    public static float C_CoolTime = 1.0f;
    public static float R_CoolTime = 1.0f;

    //타격점 Y축 좌표
    public static float Note_PosY_0 = -687.0f;
    /// <summary>
    /// The hit lines are 133 units apart: -687 plus 133 gives -554, continuing up to -155.
    /// </summary>
    public static float Note_PosY_1 = -554.0f;
    public static float Note_PosY_2 = -421.0f;
    public static float Note_PosY_3 = -288.0f;
    public static float Note_PosY_4 = -155.0f;

	//스탯 세팅
	public static int ability_power;
	public static int ability_agility;
	public static int ability_intellect;
	public static float ability_percent = 0.0f;

	public static int ability_damage = 0;
	public static int ability_health = 0;
	public static int ability_defense = 0;

	//lobby에서 설정해주는 챕터, 스테이지 Value 초기화
	public static int NowEpisode = 0;
	/// <summary>
	/// Both values stay 0 until the lobby sets the chosen episode and stage.
	/// </summary>
	public static int NowStage = 0;

	public static int UserCharacterCount = 0;
}
