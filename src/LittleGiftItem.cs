/*
 * A gift entry: SetGiftItem writes the count into the label and activates itemSelf, and
 * HideGiftItem deactivates it again.
 */
using UnityEngine;

public class LittleGiftItem : MonoBehaviour {
	public GameObject itemSelf;
	public UISprite itemSprite;
	public UILabel itemLable;

	//GUI UP
	public void SetGiftItem(int _count)
	{
		itemLable.text = "" + _count;

		ShowGiftItem();
	} 

	public void ShowGiftItem()
	{
		itemSelf.SetActive(true);
	}

	public void HideGiftItem()
	{
		itemSelf.SetActive(false);
	}
}
