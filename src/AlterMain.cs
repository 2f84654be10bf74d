/*
 * Drives the alter main screen, which shows two timed jobs: a grade upgrade read from
 * user.alterUpgrade and a summon read from user.alterSummon. Alter_Upgrade and Alter_Summon fill
 * each panel and start a once-per-second countdown with InvokeRepeating. When a countdown reaches
 * zero it cancels itself and reports completion to the AlterScene with zero diamonds spent. The
 * buttons finish a job with diamonds, use a shortening item and reload the remaining time from the
 * server, or switch views, and all of them share alter.isClick as a re-entry lock.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;

public class AlterMain : MonoBehaviour
{
	private AlterScene alter;
	private User user;
	[SerializeField]
	private GameObject goGradeOn, goGradeOff;
	[SerializeField]
	private UISprite spGradeCharac, spGradeOutline, spGradeType;
	[SerializeField]
	private UILabel lbGradeName;
	[SerializeField]
	private UIProgressBar pbGradeGage;
	[SerializeField]
	private UILabel lbGradeTime;

	[SerializeField]
	private GameObject goSummonOn, goSummonOff;
	[SerializeField]
	private UISprite spSummonCharac, spSummonOutline, spSummonType;
	[SerializeField]
	private UILabel lbSummonName, lbSummonPower, lbSummonAgility, lbSummonIntellect;
	[SerializeField]
	private UIProgressBar pbSummonGage;
	[SerializeField]
	private UILabel lbSummonTime;

	/// <summary>
	/// Set from each job's result flag; true while that job is running.
	/// </summary>
	public bool isGrade, isSummon;

	/// <summary>
	/// Code split on underscores: index 1 is the character number, index 2 the type letter and
	/// index 3 the grade letter.
	/// </summary>
	private string[] cut;
	private int charac;
	/// <summary>
	/// Total and remaining seconds for each job; their ratio drives the progress bars.
	/// </summary>
	private float grade_total_time, grade_remain_time;
	private float summon_total_time, summon_remain_time;

	private int hour, min, second;

	public void Init(AlterScene _scene, User _user)
	{
		alter = _scene;
		user = _user;
	}

	/// <summary>
	/// The IsInvoking checks keep a single repeating timer per job, since the calls above may
	/// already have started one; a second timer would double the countdown speed.
	/// </summary>
	public void BasicSetting()
	{
		Alter_Upgrade();
		Alter_Summon();

		if (isGrade && !IsInvoking("Second_To_Grade"))
			InvokeRepeating("Second_To_Grade", 0, 1);
		if (isSummon && !IsInvoking("Second_To_Summon"))
				InvokeRepeating("Second_To_Summon", 0, 1);
	}

	/// <summary>
	/// Stops the upgrade countdown and shows the empty panel; SummonReset does the same for the
	/// summon job.
	/// </summary>
	public void GradeReset()
	{
		CancelInvoke("Second_To_Grade");
		isGrade = false;
		goGradeOn.SetActive(false);
		goGradeOff.SetActive(true);
	}

	public void SummonReset()
	{
		CancelInvoke("Second_To_Summon");
		isSummon = false;
		goSummonOn.SetActive(false);
		goSummonOff.SetActive(true);
	}

	public void Alter_Upgrade()
	{
		// Needs user.alterUpgrade to be loaded; when its result is false, only the empty panel is
		// shown.
		isGrade = user.alterUpgrade["result"].AsBool;
		if (isGrade)
		{

			cut = user.alterUpgrade["code"].Value.Split('_');
			charac = int.Parse(cut[1]);
			// Character numbers up to 10 use the first atlas and 11 to 20 the second, while higher
			// numbers keep the sprite's current atlas. Upgrades handle only grades N, R and U.
			if (cut[3].Equals("N"))
			{
				if(charac <= 10)
					spGradeCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
				else if(charac <= 20)
					spGradeCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;

				spGradeCharac.spriteName = "card_character_" + cut[1] + "a";
				spGradeOutline.spriteName = "card_normal";
				lbGradeName.color = Color.white;
			}
			else if (cut[3].Equals("R"))
			{
				if(charac <= 10)
					spGradeCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
				else if(charac <= 20)
					spGradeCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;

				spGradeCharac.spriteName = "card_character_" + cut[1] + "b";
				spGradeOutline.spriteName = "card_rare";
				lbGradeName.color = new Color(151f/255f, 189f/255f, 249f/255f);
			}
			else if (cut[3].Equals("U"))
			{
				if(charac <= 10)
					spGradeCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
				else if(charac <= 20)
					spGradeCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;

				spGradeCharac.spriteName = "card_character_" + cut[1] + "c";
				spGradeOutline.spriteName = "card_hero";
				lbGradeName.color = new Color(249f/255f, 145f/255f, 186f/255f);
			}

			if (cut[2].Equals("D"))
			{
				spGradeType.spriteName = "tanker";
			}
			else if (cut[2].Equals("S"))
			{
				spGradeType.spriteName = "heal";
			}
			else if (cut[2].Equals("A"))
			{
				spGradeType.spriteName = "DPS";
			}

			lbGradeName.text = user.alterUpgrade["name"].Value;
			grade_total_time = user.alterUpgrade["total_time"].AsFloat;
			grade_remain_time = user.alterUpgrade["remain_time"].AsFloat;
			goGradeOn.SetActive(true);
			goGradeOff.SetActive(false);
			if(!IsInvoking ("Second_To_Grade"))
				InvokeRepeating ("Second_To_Grade", 0, 1);
		}
		else
		{
			goGradeOn.SetActive(false);
			goGradeOff.SetActive(true );
		}
	}

	/// <summary>
	/// Decrements first, then formats. For example, 3725 seconds left becomes 3724, shown as 1:2:4
	/// because 3724 / 3600 = 1, 124 / 60 = 2 and 124 % 60 = 4; no part is zero-padded. The bar runs
	/// from 1 toward 0. At zero or below, the timer is cancelled before Grade_Complete receives 0
	/// diamonds.
	/// </summary>
	void Second_To_Grade()
	{
		grade_remain_time -= 1;
		hour = (int)grade_remain_time / 3600;
		min = ((int)grade_remain_time % 3600) / 60;
		second = ((int)grade_remain_time % 3600) % 60;
		pbGradeGage.value = grade_remain_time / grade_total_time;
		lbGradeTime.text = hour + ":" + min + ":" + second;

		if(grade_remain_time <= 0)
		{
			CancelInvoke("Second_To_Grade");
			alter.Grade_Complete(0);
		}
	}

	public void Alter_Summon()
	{
		isSummon = user.alterSummon["result"].AsBool;
		if (isSummon)
		{
			cut = user.alterSummon["code"].Value.Split('_');
			charac = int.Parse(cut[1]);
			if (cut[3].Equals("N"))
			{
				spSummonCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
				spSummonCharac.spriteName = "box_character_" + cut[1] + "a";
				spSummonOutline.spriteName = "normel_line";
				lbSummonName.color = Color.white;
			}
			else if (cut[3].Equals("R"))
			{
				spSummonCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
				spSummonCharac.spriteName = "box_character_" + cut[1] + "b";
				spSummonOutline.spriteName = "rare_line";
				lbSummonName.color = new Color(151f/255f, 189f/255f, 249f/255f);
			}
			else if (cut[3].Equals("U"))
			{
				spSummonCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
				spSummonCharac.spriteName = "box_character_" + cut[1] + "c";
				spSummonOutline.spriteName = "hero_line";
				lbSummonName.color = new Color(249f/255f, 145f/255f, 186f/255f);
			}
			else if (cut[3].Equals("L"))
			{
				spSummonCharac.atlas = Resources.Load("Atlas/Alter/FriendChar", typeof(UIAtlas)) as UIAtlas;
				spSummonCharac.spriteName = "box_character_" + cut[1] + "d";
				spSummonOutline.spriteName = "legend_line";
				lbSummonName.color = new Color(255f/255f, 196f/255f, 69f/255f);
			}

			if (cut[2].Equals("D"))
			{
				spSummonType.spriteName = "tanker";
			}
			else if (cut[2].Equals("S"))
			{
				spSummonType.spriteName = "heal";
			}
			else if (cut[2].Equals("A"))
			{
				spSummonType.spriteName = "DPS";
			}

			// Looks up the summoned character's full record by code for its stats and name. If no
			// code matches, num stays 0 and the first record is shown, so user.alterAllCharacter
			// must not be empty.
			int num = 0;
			for(int i = 0; i < user.alterAllCharacter.Count; i++)
			{
				if(user.alterSummon["code"].Value.Equals(user.alterAllCharacter[i]["code"].Value))
				{
					num = i;
					break;
				}
			}
			lbSummonPower.text = user.alterAllCharacter[num]["power"].Value;
			lbSummonAgility.text = user.alterAllCharacter[num]["agility"].Value;
			lbSummonIntellect.text = user.alterAllCharacter[num]["intellect"].Value;
			lbSummonName.text = user.alterAllCharacter[num]["name"].Value;

			summon_total_time = user.alterSummon["total_time"].AsFloat;
			summon_remain_time = user.alterSummon["remain_time"].AsFloat;
			goSummonOn.SetActive(true);
			goSummonOff.SetActive(false);
			if(!IsInvoking ("Second_To_Summon"))
				InvokeRepeating ("Second_To_Summon", 0, 1);
		}
		else
		{
			goSummonOn.SetActive(false);
			goSummonOff.SetActive(true );
		}
	}

	/// <summary>
	/// Same countdown as Second_To_Grade, for the summon job, ending in Summon_Complete(0).
	/// </summary>
	void Second_To_Summon()
	{
		summon_remain_time -= 1;
		hour = (int)summon_remain_time / 3600;
		min = ((int)summon_remain_time % 3600) / 60;
		second = ((int)summon_remain_time % 3600) % 60;
		pbSummonGage.value = summon_remain_time / summon_total_time;
		lbSummonTime.text = hour + ":" + min + ":" + second;

		if(summon_remain_time <= 0)
		{
			CancelInvoke("Second_To_Summon");
			alter.Summon_Complete(0);
		}
	}

	/// <summary>
	/// Returns to the lobby through the loading scene, passing the destination in LoadManager's
	/// static fields.
	/// </summary>
	public void BtnBack()
	{
		LoadManager.SceneName = "LobbyScene";
		LoadManager.Type = 1;
		Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
	}

	/// <summary>
	/// The diamond cost comes from alter.GetUseDia applied to the whole seconds left. On
	/// confirmation the balance is checked and reduced locally before Grade_Complete receives the
	/// amount spent, and a short balance shows a delayed popup. Only the decline callback clears
	/// the lock here.
	/// </summary>
	public void BtnGradeInstant()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		int count = alter.GetUseDia((int)grade_remain_time);

		alter.showPopup.Show(count+"개의 다이아를 사용하여 완료하겠습니까?",
		                     (bool ok) =>
							 {
			if(ok)
			{
				if(ServerData.dia >= count)
				{
					ServerData.dia -= count;
					alter.Grade_Complete(count);
				}
				else
				{
					alter.Delay_ShowPopup("다이아가 부족합니다.");
				}
			}
			return;
		}, 
		                     (bool no) =>
							 {
			alter.isClick = false;
			return;
		});
	}

	/// <summary>
	/// Consumes one local shortening item and stops the countdown before the server request, so the
	/// clock does not tick meanwhile; _BtnShorten restarts it with the server's new remaining time.
	/// </summary>
	public void BtnGradeShorten()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		if (alter.mat_gradeShorten > 0)
		{
			alter.mat_gradeShorten --;

			CancelInvoke("Second_To_Grade");
			StartCoroutine(_BtnShorten("grade"));
		}
		else
		{
			alter.showPopup.Show("아이템이 없습니다.",  (bool ok) => 
			                                       { 
				alter.isClick = false; 
				return;                                 
			} ,  
			                     null);
		}
	}
	/// <summary>
	/// Any sender other than "grade" is treated as the summon job. The lock is released once the
	/// timer has restarted.
	/// </summary>
	IEnumerator _BtnShorten(string _sender)
	{
		yield return StartCoroutine(user.Set_AM_Shorten( _sender ));

		if (_sender.Equals("grade"))
		{
			grade_remain_time = user.alterUpgrade["remain_time"].AsFloat;
			if(!IsInvoking ("Second_To_Grade"))
				InvokeRepeating ("Second_To_Grade", 0, 1);
		}
		else
		{
			summon_remain_time = user.alterSummon["remain_time"].AsFloat;
			if(!IsInvoking ("Second_To_Summon"))
				InvokeRepeating ("Second_To_Summon", 0, 1);
		}
		alter.isClick = false;
	}

	/// <summary>
	/// Summon counterpart of BtnGradeInstant; it passes the diamonds spent to Summon_Complete.
	/// </summary>
	public void BtnAlterInstant()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		int count = alter.GetUseDia((int)summon_remain_time);

		alter.showPopup.Show(count+"개의 다이아를 사용하여 완료하겠습니까?",
		                     (bool ok) =>
							 {
			if(ok)
			{
				if(ServerData.dia >= count)
				{
					ServerData.dia -= count;
					alter.Summon_Complete(count);
				}
				else
				{
					alter.Delay_ShowPopup("다이아가 부족합니다.");
				}                                
			}
			return;
			},
		                     (bool no) =>
							 {
			alter.isClick = false;
			return;
		});
	}

	/// <summary>
	/// Summon counterpart of BtnGradeShorten, drawing on alter.mat_summonShorten.
	/// </summary>
	public void BtnAlterShorten()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		if (alter.mat_summonShorten > 0)
		{
			alter.mat_summonShorten --;

			CancelInvoke("Second_To_Summon");
			StartCoroutine(_BtnShorten("summon"));
		}
		else
		{
			alter.showPopup.Show("아이템이 없습니다.", (bool ok) => 
			                                      { 
				alter.isClick = false; 
				return; 
			} , 
			                     null);
		}
	}

	/// <summary>
	/// Switches the scene to its grade state; the lock is not released here.
	/// </summary>
	public void BtnCharacGrade()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		alter.state = AlterScene.stState.grade;
		alter.ViewOn((int)alter.state);

	}

	/// <summary>
	/// Switches the scene to its decomposition state; the lock is not released here.
	/// </summary>
	public void BtnAlterDescomposition()
	{
		if (alter.isClick)
			return;
		alter.isClick = true;
		alter.state = AlterScene.stState.descomposition;
		alter.ViewOn((int)alter.state);
	}
}
