/*
 * Fills one character card from values passed to Init: level, name and code labels, a rank sprite,
 * a type sprite and a portrait from one of the configured atlases.
 */
using UnityEngine;

public class CharacterItemCtrl : MonoBehaviour
{
	[SerializeField]
	private UILabel[] CardInfoLabel;

	[SerializeField]
	private UISprite[] CharInfoSprite;
	
	[SerializeField]
	private UIAtlas[] CharAtlas;

	public void Init( string lv, string type, string rank, int atlas, string charImg, string charName, string code )
	{
		CardInfoLabel[0].text = lv;
		CardInfoLabel[1].text = charName;
		CardInfoLabel[2].text = code;
		CharInfoSprite [0].spriteName = rank;
		CharInfoSprite[1].atlas = CharAtlas[atlas];
		CharInfoSprite[1].spriteName = charImg;
		CharInfoSprite[2].spriteName = type;
		// Sprite 4 is enabled but its GameObject is deactivated, so a fresh card starts with that
		// overlay hidden; SetBlack toggles sprite 3 separately.
		CharInfoSprite [4].enabled = true;
		CharInfoSprite[4].gameObject.SetActive(false);
	}

	public void SetBlack( bool IsActive )
	{
		CharInfoSprite[3].enabled = IsActive;
	}
}
