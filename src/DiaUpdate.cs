/*
 * Shows ServerData.dia with thousands commas on this object's UILabel, set once at Start.
 */
using UnityEngine;

public class DiaUpdate : MonoBehaviour {

    UILabel Dia_label;
    void Start() {
        Dia_label = transform.gameObject.GetComponent<UILabel>();
        Dia_label.text = Constants.GetThousandCommaText(ServerData.dia);
    }

	void Update () {
	        
    }
}
