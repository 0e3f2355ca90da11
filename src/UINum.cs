/*
 * Draws a number as a row of sprites, one per character, each named by a font tag plus that
 * character. Awake takes the first child's sprite as the template: the font tag is its sprite name
 * minus the last character, and its width sets the spacing. SetString adds copies of the template
 * or destroys extra sprites until there is one per character, then places them according to align
 * and gap.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINum : MonoBehaviour {
	
	public UIAlign align ;

	List<UISprite> list;
	private string fontTag="";
	int singleWidth;
	public int gap ;
	/// <summary>
	/// Last drawn number; -1 at start, so the first SetValue always draws unless it is called with
	/// -1.
	/// </summary>
	int value = -1;
	
	void Awake()
	{
		list = new List<UISprite>();
		// Only the first child is read because of the break; with no children the list stays empty
		// and SetString would fail indexing list[0].
		foreach(Transform child in transform)
		{
			UISprite sprite = child.GetComponent<UISprite>();
			
			fontTag = sprite.spriteName;
			fontTag = fontTag.Substring(0,fontTag.Length - 1);
			singleWidth = sprite.width;
			
			list.Add(sprite);
			break;
			
		}
	}
	
	public void SetValue(int num)
	{
		if(value == num) {
			return;
		}
		value = num;
		SetString(num.ToString());
	}
	/// <summary>
	/// The new tag is only drawn if num differs from the stored value; otherwise the early return
	/// in SetValue skips redrawing.
	/// </summary>
	public void SetValue(string fontTagVal,int num)
	{
		fontTag = fontTagVal;
		SetValue(num);

	}
	/// <summary>
	/// The cache check looks only at num, so a changed prefix or suffix with the same num is not
	/// redrawn.
	/// </summary>
	public void SetValue(string prefix, int num,string suffix)
	{
		if(value == num) {
			return;
		}
		value = num;
		SetString(prefix + num.ToString() + suffix);
		
	}
	public void SetValue(string fontTagVal,string prefix, int num,string suffix)
	{
		fontTag = fontTagVal;
		SetValue(prefix,num,suffix);
		
	}

	void SetString(string str)
	{
		if(list == null) return;
		if(str.Length > list.Count)
		{
			int count = list.Count;
			for(int i = count;i < str.Length ;i++)
			{
				list.Add( (UISprite)Instantiate(list[0]));
				
				list[i].transform.parent = transform;
				list[i].transform.localScale = list[0].transform.localScale;
				list[i].transform.localRotation = list[0].transform.localRotation;
				list[i].transform.localPosition = Vector3.zero;
				
			}	
		}
		
		if(str.Length < list.Count)
		{
			while(str.Length < list.Count)
			{
				
				UISprite sprite = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				Destroy(sprite.gameObject);
				
			}
			
		}
		float startX = 0;
		switch(align)
		{
		case UIAlign.LEFT:
			startX = 0;
			break;
		case UIAlign.CENTRE:
			// Example with width 20, gap 2 and 3 characters: (60 - 4) * -0.5 + 10 = -18, and with
			// a step of 18 the sprites sit at -18, 0 and 18, centred on the origin.
			startX = (singleWidth * str.Length - (str.Length - 1 )* gap)*(-0.5f) + singleWidth*0.5f;
			break;
		case UIAlign.RIGHT:
			// Same example right-aligned: -56 + 20 = -36, giving -36, -18 and 0, so the last
			// sprite ends at the origin.
			startX = (singleWidth * str.Length - (str.Length - 1 )* gap)*(-1) + singleWidth;
			break;
		}
		string label = "";
		for(int i=0;i<str.Length;i++)
		{
			label = str.Substring(i,1);
			if(label == "") {
				label = "0";
			}
			Vector3 pos = list[i].transform.localPosition;
			pos.x = startX + (singleWidth - gap)*i;
			list[i].transform.localPosition = pos;
			// Each character picks its sprite, so the atlas needs a sprite named fontTag plus each
			// character used, including any prefix or suffix characters.
			list[i].spriteName = fontTag + label;
		}
		
	}
}
