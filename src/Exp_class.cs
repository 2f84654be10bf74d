/// <summary>
/// Plain data holders for the experience tables in ExpData.
/// </summary>
public class Exp_class {
	//캐릭터 등급별 레벨 경험치
	public class char_exp{
		public int rating;
		public int lv;
		public int exp;
	}

	//계정 레벨 경험치
	public class user_exp{
		public int account_user_level;
		public int need_exp;
		public int Abillity_point;
	}
}
