/*
 * Forwards a click on a character sprite to the upgrade manager, using the sprite name's first
 * seven characters, so abcdefghij becomes abcdefg.
 */
using UnityEngine;

public class AltarTouchChar : MonoBehaviour {
	
	private UISprite _sprite = null;

	void Awake()
	{
		_sprite = GetComponent<UISprite>();
	}
	
	void OnClick(){
		string charName = _sprite.spriteName;
		charName = charName.Substring(0, 7);
		AltarUpgradeMgr.instance.setTouchChar(charName);
		AltarUpgradeMgr.instance.TouchChar();
		
		
	}
}
