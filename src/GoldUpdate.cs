/*
 * Shows ServerData.gold with thousands commas on this object's UILabel, set once at Start.
 */
using UnityEngine;

public class GoldUpdate : MonoBehaviour {

    UILabel gold_label;
	void Start () {
        gold_label = transform.gameObject.GetComponent<UILabel>();
        gold_label.text = Constants.GetThousandCommaText(ServerData.gold);
	}
	
	void Update () {
	        
    }
}
