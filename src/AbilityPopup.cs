/*
 * Lets the player spend free points on seven stats in three groups: ability (power, agility,
 * intellect), attack (percent, damage) and defense (health, defense). AbilityShow loads the saved
 * levels from user.userAbility, fills the labels and shows the popup. BtnPlus and BtnMinus then
 * change local copies one step at a time, moving a point between the pool and a stat and keeping
 * the group sums and labels in step. Each stat is a level that also indexes user.allAbility, whose
 * entry gives the value shown for that level. BtnOk sends every level to the server, copies the
 * looked-up values into GameData and closes; BtnCancel only closes.
 */
using UnityEngine;

public class AbilityPopup : Popup {
	//스텟 설정
	[SerializeField]
	private UILabel lbExtraPoint;
	[SerializeField]
	private UILabel lbAbilitySum;
	[SerializeField]
	private UILabel lbPower;
	[SerializeField]
	private UILabel lbPowerCount;
	[SerializeField]
	private UILabel lbAgility;
	[SerializeField]
	private UILabel lbAgilityCount;
	[SerializeField]
	private UILabel lbIntellect;
	[SerializeField]
	private UILabel lbIntellectCount;
	[SerializeField]
	private UILabel lbAttackSum;
	[SerializeField]
	private UILabel lbPercent;
	[SerializeField]
	private UILabel lbPercentCount;
	[SerializeField]
	private UILabel lbDamage;
	[SerializeField]
	private UILabel lbDamageCount;
	[SerializeField]
	private UILabel lbDefenseSum;
	[SerializeField]
	private UILabel lbHealth;
	[SerializeField]
	private UILabel lbHealthCount;
	[SerializeField]
	private UILabel lbDefense;
	[SerializeField]
	private UILabel lbDefenseCount;
	
	// 총 스텟
	private int point;
	/// <summary>
	/// Working copies of the free points, stat levels and group sums. Only BtnOk sends them
	/// anywhere, and the next AbilityShow overwrites them whenever user.userAbility is set.
	/// </summary>
	private int power;
	private int agility;
	private int intellect;
	private int abilitySum;
	private int percent;
	private int damage;
	private int attackSum;
	private int health;
	private int defense;
	private int defenseSum;

	/// <summary>
	/// Highest level a single stat can reach through BtnPlus, which also bounds the allAbility
	/// index read there.
	/// </summary>
	private int maxStats = 30;

	public void InitPopup() {
		Init();
	}
	
	/// <summary>
	/// ValueSetting has to run before UISetting, because the labels are built from the fields it
	/// fills.
	/// </summary>
	public void AbilityShow() {
		ValueSetting();
		UISetting();
		Show();
	}
	
	/// <summary>
	/// When user.userAbility is null the fields keep what they held before, so the popup shows the
	/// previous values. The sums are derived here: for example, power 3, agility 2 and intellect 0
	/// give abilitySum 5.
	/// </summary>
	private void ValueSetting() {
		if(user.userAbility != null) {
			point = user.userAbility["point"].AsInt;
			
			power   = user.userAbility["power"].AsInt;
			agility = user.userAbility["agility"].AsInt;
			intellect   = user.userAbility["intellect"].AsInt;
			abilitySum  = power + agility + intellect;
			
			percent = user.userAbility["percent"].AsInt;
			damage  = user.userAbility["damage"].AsInt;
			attackSum = percent + damage;
			
			health  = user.userAbility["health"].AsInt;
			defense = user.userAbility["defense"].AsInt;
			defenseSum = health + defense;
			
		}
	}
	
	/// <summary>
	/// Each stat level is used as an index into user.allAbility to read that level's value. Level 0
	/// shows the literal "0" instead of reading allAbility[0], and the Count labels show the level
	/// itself. Nothing is updated while user.allAbility is null.
	/// </summary>
	private void UISetting() {
		if(user.allAbility != null) {
			lbExtraPoint.text  = point.ToString();
			lbAbilitySum.text  = abilitySum.ToString();
			
			if(power == 0) {
				lbPower.text = "0";
			} else {
				lbPower.text = user.allAbility[power]["power"].Value;
			}
			lbPowerCount.text = power.ToString();
			if(agility == 0) {
				lbAgility.text = "0";
			} else {
				lbAgility.text     = user.allAbility[agility]["agility"].Value;
			}
			lbAgilityCount.text = agility.ToString();
			if(intellect == 0) {
				lbIntellect.text = "0";
			} else {
				lbIntellect.text   = user.allAbility[intellect]["intellect"].Value;
			}
			lbIntellectCount.text = intellect.ToString();
			
			lbAttackSum.text  = attackSum.ToString();
			if(percent == 0) {
				lbPercent.text = "0";
			} else {
				lbPercent.text = user.allAbility[percent]["percent"].Value;
			}
			lbPercentCount.text = percent.ToString();
			if(damage == 0) {
				lbDamage.text     = "0";
			} else {
				lbDamage.text     = user.allAbility[damage]["damage"].Value;
			}
			lbDamageCount.text = damage.ToString();
			
			lbDefenseSum.text = defenseSum.ToString();
			if(health == 0) {
				lbHealth.text  = "0";
			} else {
				lbHealth.text = user.allAbility[health]["health"].Value;
			}
			lbHealthCount.text = health.ToString();
			if(defense == 0) {
				lbDefense.text    = "0";
			} else {
				lbDefense.text    = user.allAbility[defense]["defense"].Value;
			}
			lbDefenseCount.text = defense.ToString();
		}
	}
	
	/// <summary>
	/// The clicked button's GameObject name picks the stat, and nothing changes when no free point
	/// is left. A step that would pass maxStats is undone before any label or point changes: at
	/// power 30 it becomes 31, drops back to 30 and returns, so point stays the same. Otherwise the
	/// stat and its group sum rise by one, and one point is spent after the switch.
	/// </summary>
	public void BtnPlus(GameObject _sender) {
		if(point <= 0) {
			return;
		}
		switch(_sender.name) { 
			case "lbPower" :
				power++;
				if(power >= maxStats+1) {
					power--;
					return;
				}
				abilitySum++;
				lbAbilitySum.text = abilitySum.ToString();
				lbPower.text      = user.allAbility[power]["power"].Value;
				lbPowerCount.text = power.ToString();
				break;
			case "lbAgility" :
				agility++;
				if(agility >= maxStats+1) {
					agility--;
					return;
				}
				abilitySum++;
				lbAbilitySum.text = abilitySum.ToString();
				lbAgility.text    = user.allAbility[agility]["agility"].Value;
				lbAgilityCount.text = agility.ToString();
				break;
			case "lbIntellect" :
				intellect++;
				if(intellect >= maxStats+1) {
					intellect--;
					return;
				}
				abilitySum++;
				lbAbilitySum.text = abilitySum.ToString();
				lbIntellect.text  = user.allAbility[intellect]["intellect"].Value;
				lbIntellectCount.text = intellect.ToString();
				break;
			case "lbPercent" :
				percent++;
				if(percent >= maxStats+1) {
					percent--;
					return;
				}
				attackSum++;
				lbAttackSum.text   = attackSum.ToString();
				lbPercent.text     = user.allAbility[percent]["percent"].Value;
				lbPercentCount.text = percent.ToString();
				break;
			case "lbDamage" :
				damage++;
				if(damage >= maxStats+1) {
					damage--;
					return;
				}
				attackSum++;
				lbAttackSum.text   = attackSum.ToString();
				lbDamage.text      = user.allAbility[damage]["damage"].Value;
				lbDamageCount.text = damage.ToString();
				break;
			case "lbHealth" :
				health++;
				if(health >= maxStats+1) {
					health--;
					return;
				}
				defenseSum++;
				lbDefenseSum.text  = defenseSum.ToString();
				lbHealth.text      = user.allAbility[health]["health"].Value;
				lbHealthCount.text = health.ToString();
				break;
			case "lbDefense" :
				defense++;
				if(defense >= maxStats+1) {
					defense--;
					return;
				}
				defenseSum++;
				lbDefenseSum.text  = defenseSum.ToString();
				lbDefense.text     = user.allAbility[defense]["defense"].Value;
				lbDefenseCount.text = defense.ToString();
				break;
		}
		// Reached only after a case breaks normally, because the cap paths return earlier without
		// spending a point.
		point--;
		lbExtraPoint.text = point.ToString();
	}
	
	/// <summary>
	/// Mirrors BtnPlus but has no point check, so a stat can drop to 0, even below the level loaded
	/// from the server, and each step refunds one point. At 0 the decrement to -1 is undone and the
	/// case breaks without touching the sums, labels or point.
	/// </summary>
	public void BtnMinus(GameObject _sender) {
		switch(_sender.name) { 
			case "lbPower" :
				power--;
				if(power <= -1) {
					power++;
					break;
				}
				abilitySum--;
				lbAbilitySum.text = abilitySum.ToString();
				// Level 0 has no allAbility lookup, so the label falls back to "0", matching
				// UISetting.
				if(power > 0) {
					lbPower.text      = user.allAbility[power]["power"].Value;
				} else {
					lbPower.text = "0";
				}
				lbPowerCount.text = power.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
			case "lbAgility" :
				agility--;
				if(agility <= -1) {
					agility++;
					break;
				}
				abilitySum--;
				lbAbilitySum.text = abilitySum.ToString();
				if(agility > 0) {
					lbAgility.text    = user.allAbility[agility]["agility"].Value;
				} else {
					lbAgility.text    = "0";
				}
				lbAgilityCount.text = agility.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
			case "lbIntellect" :
				intellect--;
				if(intellect <= -1) {
					intellect++;
					break;
				}
				abilitySum--;
				lbAbilitySum.text = abilitySum.ToString();
				if(intellect > 0) {
					lbIntellect.text  = user.allAbility[intellect]["intellect"].Value;
				} else {
					lbIntellect.text  = "0";
				}
				lbIntellectCount.text = intellect.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
			case "lbPercent" :
				percent--;
				if(percent <= -1) {
					percent++;
					break;
				}
				attackSum--;
				lbAttackSum.text   = attackSum.ToString();
				if(percent > 0) {
					lbPercent.text     = user.allAbility[percent]["percent"].Value;
				} else {
					lbPercent.text     = "0";
				}
				lbPercentCount.text = percent.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
			case "lbDamage" :
				damage--;
				if(damage <= -1) {
					damage++;
					break;
				}
				attackSum--;
				lbAttackSum.text   = attackSum.ToString();
				if(damage > 0) {
					lbDamage.text      = user.allAbility[damage]["damage"].Value;
				} else {
					lbDamage.text      = "0";
				}
				lbDamageCount.text = damage.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
			case "lbHealth" :
				health--;
				if(health <= -1) {
					health++;
					break;
				}
				defenseSum--;
				lbDefenseSum.text  = defenseSum.ToString();
				if(health > 0) {
					lbHealth.text      = user.allAbility[health]["health"].Value;
				} else {
					lbHealth.text      = "0";
				}
				lbHealthCount.text = health.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
			case "lbDefense" :
				defense--;
				if(defense <= -1) {
					defense++;
					break;
				}
				defenseSum--;
				lbDefenseSum.text  = defenseSum.ToString();
				if(defense > 0) {
					lbDefense.text     = user.allAbility[defense]["defense"].Value;
				} else {
					lbDefense.text     = "0";
				}
				lbDefenseCount.text = defense.ToString();
				point++;
				lbExtraPoint.text = point.ToString();
				break;
		}
	}
	
	/// <summary>
	/// Builds the request as "&amp;key=value" pairs. For example, power 2, intellect 1 and point 5
	/// with the rest at 0 give
	/// "&amp;power=2&amp;agility=0&amp;intellect=1&amp;percent=0&amp;damage=0&amp;health=0&amp;defense=0&amp;point=5".
	/// </summary>
	public void BtnOk() {
		string data = "&power="+(power) +"&agility="+(agility) +"&intellect="+(intellect) +"&percent="+(percent) +"&damage="+(damage) +"&health="+(health) +"&defense="+(defense) +"&point="+(point);
		user.Set_Ability(data);
		
		// GameData receives each level's allAbility value parsed as an int, not the level itself,
		// and level 0 maps to 0 without a lookup. This code reads no result from Set_Ability
		// before assigning them.
		if (power > 0) {
			GameData.ability_power   = user.allAbility[power]["power"].AsInt;
		} else {
			GameData.ability_power   = 0;
		}
		if (agility > 0) {
			GameData.ability_agility = user.allAbility[agility]["agility"].AsInt;
		} else {
			GameData.ability_agility = 0;
		}
		if (intellect > 0) {
			GameData.ability_intellect = user.allAbility[intellect]["intellect"].AsInt;
		} else {
			GameData.ability_intellect = 0;
		}
		if (percent > 0) {
			GameData.ability_percent = user.allAbility[percent]["percent"].AsInt;
		} else {
			GameData.ability_percent = 0;
		}
		if (damage > 0) {
			GameData.ability_damage  = user.allAbility[damage]["damage"].AsInt;
		} else {
			GameData.ability_damage  = 0;
		}
		if (health > 0) {
			GameData.ability_health  = user.allAbility[health]["health"].AsInt;
		} else {
			GameData.ability_health  = 0;
		}
		if (defense > 0) {
			GameData.ability_defense = user.allAbility[defense]["defense"].AsInt;
		} else {
			GameData.ability_defense = 0;
		}
		
		Close();
	}
	
	public void BtnCancel() {
		Close();
	}
}
