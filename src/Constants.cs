/*
 * Static shared state for the game: menu button flags, the saved levels and codes of the left,
 * center and right characters, episode and wave limits, and slot mappings for characters and
 * enemies. It also has two helpers, one that reads a slot mapping and one that formats numbers.
 */
using UnityEngine;

public static class Constants
{


	//Button Flag
	public static int CharButtonsFlag;
	public static int ItemButtonsFlag;
	public static int BlackSmithButtonsFlag;
	public static int AltarButtonsFlag;
	public static int SocialButtonsFlag;
	public static int VersionAliveFlag;
	//캐릭터 레벨
	public static int L_Savelv = 0;
	public static int C_Savelv = 0;
	public static int R_Savelv = 0;
	//캐릭터 코드
	public static string L_Code = string.Empty;
	public static string C_Code = string.Empty;
	public static string R_Code = string.Empty;

	//인벤토리 장착중인아이템 코드
	public static string UseItemCode;

	//친구 데이터
	public static string FriendData_CharCode;
	public static string FriendData_CharLv;

	// ep.stage 최대치
	public static int MAX_EPISODE_1_STAGE = 35;
	public static int MAX_EPISODE_2_STAGE = 1;
	public static int MAX_EPISODE_3_STAGE = 1;
	public static int MAX_WAVE = 2;

	/// <summary>
	/// This is read from ServerData only once, when this class is first initialized, so later
	/// changes to ServerData.max_ep_stage do not show up here.
	/// </summary>
	public static string MAX_EP_STAGE = ServerData.max_ep_stage;

	//리스트 저장 순서에 따라 출력어케할껀지
	public static int CharPos_0=-1;
	public static int CharLocation_0=-1;

	public static int CharPos_1=-1;
	public static int CharLocation_1=-1;

	public static int CharPos_2=-1;
	public static int CharLocation_2=-1;

	/// <summary>
	/// Maps slot 0, 1 or 2 to its stored CharLocation value. Any other slot, or a slot that was
	/// never set, yields -1; for example, location 1 returns CharLocation_1.
	/// </summary>
	public static int GetCharOrigPos(int location)
	{
		int origPos = -1;
			if (location == 0)
			{
				origPos = CharLocation_0;
			}
			else if (location == 1)
			{
				origPos = CharLocation_1;
			}
			else if (location == 2)
			{
				origPos = CharLocation_2;
			}
		return origPos;
	}


	public static string GetThousandCommaText(int data)
	{
		// Zero and negative numbers both return "0". The "#,###" pattern prints nothing for zero,
		// so without this check a zero would show as an empty string.
		if (data <= 0)
		{
			return "0";
		}

		// Groups thousands with the current culture's separator; under an English culture, 1234567
		// becomes "1,234,567".
		return string.Format("{0:#,###}", data);
	}

	public static int EnemyPos_0=-1;
	public static int EnemyLocation_0=-1;
	public static int EnemyPos_1=-1;
	public static int EnemyLocation_1=-1;
	public static int EnemyPos_2=-1;
	public static int EnemyLocation_2=-1;

	public static bool ResultCheckFlag=false;
}
