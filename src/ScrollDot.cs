/*
 * Builds a row of page indicator dots, one for each child of the centering grid, and keeps them in
 * step with the page that is currently centered. Init must run once after the pages exist. It
 * subscribes CenterCoc to the grid's onCenter event, and CenterCoc updates currentIndex and the
 * dot sprites. The page buttons use currentIndex to pick which page to center next.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollDot : MonoBehaviour
{
	[SerializeField]
	private GameObject dotPrefab;
	[SerializeField]
	private UICenterOnChild uiCoc;
	private UISprite[] dots;
	[SerializeField]
	private float distance = 40.0f;
	[SerializeField]
	private string activate_name = string.Empty;
	[SerializeField]
	private string deactivate_name = string.Empty;


	List<Transform> pageList = new List<Transform>();
	public int currentIndex;
	public int maxIndex;

	public void Init()
	{
		GameObject G = this.gameObject;

		//대상 코치온의 자식수
		maxIndex = uiCoc.transform.childCount;
		//점 같이 코치온의 자식수가지게끔
		dots = new UISprite[maxIndex];
		GameObject temp = null;
		Transform tempChild = null;

		//첫번째 좌표 
		float firstXpos = distance * (maxIndex - 1) / 2;

		for (int i = 0; i < maxIndex; i++)
		{
			tempChild = uiCoc.transform.GetChild(i);
			temp = NGUITools.AddChild(G, dotPrefab);
			temp.transform.localPosition = new Vector3(-firstXpos + (distance * i), 0, 0);
			temp.name = tempChild.name;
			pageList.Add(tempChild);
			dots[i] = temp.GetComponent<UISprite>();
		}
		//UICenterOnChild 기능중 센터된 이벤트 넣어줌 CenterOnChild 이벤트 발생시 호출
		uiCoc.onCenter += CenterCoc;
	}

	//센터 되었을때 호출되는 이벤트
	void CenterCoc(GameObject obj)
	{
		for (int i = 0; i < dots.Length; i++)
		{
			// The centered object is matched to a page by name, so page names must be unique for
			// exactly one dot to light.
			if (obj.name == uiCoc.transform.GetChild(i).name)
			{
				//현재 센터된 페이지
				currentIndex = i;
				dots[i].spriteName = activate_name;
			}
			else
			{
				dots[i].spriteName = deactivate_name;
			}
		}
	}

	public void btnNextPage()
	{
		// Does nothing on the last page. currentIndex itself changes only when the onCenter event
		// arrives.
		if (this.currentIndex + 1 >= this.maxIndex)
			return;

		this.uiCoc.CenterOn(pageList[this.currentIndex + 1]);
	}

	public void btnPrevPage()
	{
		if (this.currentIndex <= 0)
			return;

		this.uiCoc.CenterOn(pageList[this.currentIndex - 1]);
	}

	public void btnMovePage(int index)
	{
		// index must lie between 0 and maxIndex - 1.
		this.uiCoc.CenterOn(pageList[index]);
	}
}
