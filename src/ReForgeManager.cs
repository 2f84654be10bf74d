using UnityEngine;

//-------------------------------------------------------------------------------------------
/// <summary> 
/// 대장간 재련 매니저
/// </summary>
//-------------------------------------------------------------------------------------------
public class ReForgeManager : MonoBehaviour {

	// 0번째 제작슬롯을 오브젝트 활성화 시킨다.
	public GameObject Slot_0;
	void Start () {

	}


	void OnEnable()
	{
		// Checked on every enable, so the slot follows the current "WeaponCode" key.
		if(PlayerPrefs.HasKey("WeaponCode"))
		{
			Slot_0.SetActive(true);
		}
		else
		{
			Slot_0.SetActive(false);

		}
	}

	void Update () {

	}
}
