/*
 * Holds the blacksmith panel references; Select_sale flips the active state of the passed object's
 * child named Select, showing it when hidden and hiding it when shown.
 */
using UnityEngine;

public class BlackSmithManager : SceneClass
{
	public GameObject BlackSmithMain;
	public GameObject ItemCreate;
	public GameObject ItemReforge;
	public GameObject ItemBreak;
	public GameObject Rank;

	void Awake()
    {
		base.Awake();
	} 

	void Start()
	{

	}
	
	void Update()
	{
	}

	public void Select_sale(GameObject g)
	{
		if(!g.transform.Find("Select").gameObject.activeSelf)
		{
			g.transform.Find("Select").gameObject.SetActive(true);
		}
		else
		{
			g.transform.Find("Select").gameObject.SetActive(false);

		}
	}
}
