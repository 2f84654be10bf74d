/*
 * Fills and opens a popup describing one material item from the player's inventory, prefixing its
 * name with an NGUI color tag chosen by rating.
 */
using UnityEngine;

public class MaterialinfoPopup : Popup
{

	[SerializeField]
	private UISprite materialImg;
	[SerializeField]
	private UILabel materiaType_label;
	[SerializeField]
	private UILabel materiaName_label;
	[SerializeField]
	private UILabel materiaInfo_label;
	[SerializeField]
	private UILabel materiaCount_label;

	public override void Init ()
	{
		base.Init ();
	}
	public override void Close ()
	{
		base.Close ();
	}

	/// <summary>
	/// Only the type "item" fills the labels, by scanning the inventory for a matching code; the
	/// last match wins, and with no match the labels keep their earlier text. The popup opens
	/// either way.
	/// </summary>
	public void Show(string _type , string _itemCode)
	{
		if (_type.Equals ("item")) {
			for (int i = 0; i < BeginsData.Instance._inventorData._item.Count; i++) {
				if (BeginsData.Instance._inventorData._item[i].code.Equals (_itemCode)) {
					materialImg.spriteName = _itemCode;
					materiaType_label.text = BeginsData.Instance._inventorData._item [i].type;
					materiaName_label.text = returnRating(BeginsData.Instance._inventorData._item [i].raing) + BeginsData.Instance._inventorData._item [i].name;
					materiaCount_label.text = "소지갯수 : "+BeginsData.Instance._inventorData._item [i].count.ToString();
				}
			}
		}
		base.Show ();
	}
	/// <summary>
	/// An unrecognised rating falls back to the same color as the first rating.
	/// </summary>
	private string returnRating(string _rating)
	{
		string _color = "[E3D3BD]";
		if (_rating == "일반") {
			_color = "[E3D3BD]";
		} else if (_rating == "희귀") {
			_color = "[97BDF9]";
		} else if (_rating == "영웅") {
			_color = "[F991BA]";
		} else if (_rating == "전설") {
			_color = "[FFC445]";
		}
		return _color;
	}
}
