/*
 * On enable, shows the sprite stored under the CreateItem key, when one is stored, on this
 * object's UISprite; Awake caches the two info labels.
 */
using UnityEngine;

public class MainCreateScript : MonoBehaviour {

	
	private GameObject thisObj;
	private UISprite thisUisprt;
	public GameObject ItemInfo_0;
	public GameObject ItemInfo_1;

	private UILabel l_ItemInfo_0;
	private UILabel l_ItemInfo_1;

	void Awake()
	{
		thisObj = this.gameObject;
		thisUisprt = this.GetComponent<UISprite>();
		l_ItemInfo_0 = ItemInfo_0.GetComponent<UILabel>();
		l_ItemInfo_1 = ItemInfo_1.GetComponent<UILabel>();
	}


	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		if(PlayerPrefs.HasKey("CreateItem"))
		{
			int set_nmb = PlayerPrefs.GetInt("CreateSaveIndex");
			string sprite = null;

			// The key's string is used directly as the sprite name; without the key the sprite
			// stays as it was.
			thisUisprt.spriteName = PlayerPrefs.GetString("CreateItem");
			
		}
	}
	

	// Update is called once per frame
	void Update () {
		
	}
}
