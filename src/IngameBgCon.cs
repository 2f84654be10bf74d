/*
 * Shows the episode's in-game background by naming the sprite from the saved episode number.
 */
using UnityEngine;

public class IngameBgCon : MonoBehaviour {

	private UISprite MapSprite;
		
	void Awake()
	{
		MapSprite = gameObject.transform.gameObject.GetComponent<UISprite>();
	}
	// Use this for initialization
	void Start () {
		int episodeNum = PlayerPrefs.GetInt("EpisodeNum");
		// Episode numbers other than 1 to 3, including 0 from a missing key, keep the sprite's
		// current name.
		if (episodeNum == 1) {
			MapSprite.spriteName = "ep1_ingame_bg";
		} else if (episodeNum == 2) {
			MapSprite.spriteName = "ep2_ingame_bg";
		} else if (episodeNum == 3) {
			MapSprite.spriteName = "ep3_ingame_bg";
		}
	}
}
