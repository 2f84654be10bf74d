/*
 * Caches the object's UILabel and, at start, reads the number at the end of the object's name.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------
/// <summary> 
/// 대장간 제작/재련 label 스크립트
/// </summary>
//-------------------------------------------------------------------------------------------
public class ItemLabelScript : MonoBehaviour {

	//-------------------------------------------------
	//private 변수
	UILabel getUilabelComp;
	//-------------------------------------------------

	void Awake()
	{
		getUilabelComp = gameObject.GetComponent<UILabel>();
	}

	void Start () {
	
		string str = gameObject.name;
		// Skips the ten characters of a name such as "ItemLabel_3", leaving "3" and the value 3;
		// shorter names or non-digits throw.
		str = str.Substring(10);
		int index = System.Convert.ToInt32(str); //스트링 형식을 int로 변환
	}

	void Update () {
	
	}
}
