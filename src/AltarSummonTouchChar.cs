/*
 * Forwards a click on a character sprite to the summon manager, passing the sprite name's first
 * seven characters as the selection.
 */
using UnityEngine;

public class AltarSummonTouchChar : MonoBehaviour {
	
	private UISprite _sprite = null;

	void Awake()
	{
		_sprite = GetComponent<UISprite>();
	}
	
	void OnClick(){
		string charName = _sprite.spriteName;
		charName = charName.Substring(0, 7);
		AltarSummonMgr.instance.setTouchChar(charName);
		AltarSummonMgr.instance.TouchChar();
	}
}
