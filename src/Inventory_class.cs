/// <summary>
/// Plain data holders for the inventory lists in InventoryData, filled from the server's item lists.
/// </summary>
public class Inventory_class {
	//무기
	public class weapon{
		public string id;
		public string code;
		public float minimal_damage;
		public float maximum_damage;
		public int type1;
	}

	//방어구
	public class armor{
		public string id;
		public string code;
		public float Armor;
	}

	//재료 아이템
	public class item{
		public string code;
		public string name;
		public string type;
		public string info;
		public string raing;
		public int count;
	}

	//보유 캐릭터
	public class character{
		public string code;
		public int lv;
		public int exp;
		public string weapon_1_code;
		public string weapon_2_code;
		public string armor_code;
		public float MinAtk;
		public float MaxAtk;
		public float armor;
	}

	//캐릭터 조각
	public class character_puzzle{
		public string code;
		public string raing;
		public int count;
	}
}
