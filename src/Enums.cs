/// <summary>
/// Enemy skill enums. ConditionType values equal conditionMgr.CHARCONDITION, which CondiCnt receives.
/// </summary>
public static class Enums
{
	public enum ConditionType
	{
		Condition_Hemorrhage = 0,	//출혈
		Condition_Poison,			//중독
		Condition_Freezing,			//빙결
		Condition_Burns,			//화상
		Condition_Sturn,			//기절
		Condition_Fear				//공포
	}

	public enum Condition
	{
		Condition_True = 1
	}
}
