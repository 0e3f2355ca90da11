/*
 * One gift slot icon: it gets its sprite and atlas through GiftView.instance, writes the count
 * label with a leading ×, and activates itself.
 */
using UnityEngine;

public class GiftViewItem : MonoBehaviour {
	public GameObject giftSelf;
	public UISprite giftSprite;
	public UILabel giftCountLable;

	public void SetGiftItem (string _spriteName, string _atlas, int count) {
		GiftView.instance.GetItemSpriteName (giftSprite, _spriteName, _atlas);
		giftCountLable.text = "×" + count;
		ShowGiftItem ();
	}
	
	public void ShowGiftItem () {
		giftSelf.SetActive (true);
	}

	public void HideGiftItem () {
		giftSelf.SetActive (false);
	}
}
