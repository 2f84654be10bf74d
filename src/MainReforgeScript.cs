/*
 * On enable, shows the sprite stored under the ReforgeItem key, when one is stored, on this
 * object's UISprite; Awake caches the three info labels.
 */
using UnityEngine;

public class MainReforgeScript : MonoBehaviour {

	private GameObject thisObj;
	private UISprite thisUisprt;
	public GameObject ItemInfo_0;
	public GameObject ItemInfo_1;
	public GameObject ItemInfo_2;
	
	private UILabel l_ItemInfo_0;
	private UILabel l_ItemInfo_1;
	private UILabel l_ItemInfo_2;

	void Awake()
	{
		thisObj = this.gameObject;
		thisUisprt = this.GetComponent<UISprite>();
		l_ItemInfo_0 = ItemInfo_0.GetComponent<UILabel>();
		l_ItemInfo_1 = ItemInfo_1.GetComponent<UILabel>();
		l_ItemInfo_2 = ItemInfo_2.GetComponent<UILabel>();
	}


	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		if(PlayerPrefs.HasKey("ReforgeItem"))
		{
			int set_nmb = PlayerPrefs.GetInt("ReforgeSaveIndex");
			string sprite = null;

			// The key's string is used directly as the sprite name; without the key the sprite
			// stays as it was.
			thisUisprt.spriteName = PlayerPrefs.GetString("ReforgeItem");
			
		}
	}
	

	// Update is called once per frame
	void Update () {
		
	}
}
