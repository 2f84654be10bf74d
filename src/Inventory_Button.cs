/*
 * Tracks one selected inventory tile: clicking a tile toggles its "choice" marker, and clicking a
 * different tile moves the marker there instead of adding another.
 */
using UnityEngine;

public class Inventory_Button : MonoBehaviour {

	public GameObject click_Item;

	public void Item_Click_But(GameObject g)
	{
		if(click_Item == g)
		{
			g.transform.Find ("choice").gameObject.SetActive(false);
			click_Item = null;
		}
		else if(click_Item == null)
		{
			g.transform.Find ("choice").gameObject.SetActive (true);
			click_Item = g;
		}
		else
		{
			click_Item.transform.Find ("choice").gameObject.SetActive(false);
			g.transform.Find ("choice").gameObject.SetActive (true);
			click_Item = g;
		}
	}
}
