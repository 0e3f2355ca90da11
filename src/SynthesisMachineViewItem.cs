/*
 * One ring slot for a material. Its add button sends the stored material to
 * SynthesisMachineView.FindFragment.
 */
using UnityEngine;

public class SynthesisMachineViewItem : MonoBehaviour {

    public UISprite itemSprite;
    public UILabel itemCountLable;
    public DataSynthesisItems item;
    public GameObject itemButton;
    public void ShowButton(bool _isShowButton)
    {
        itemButton.SetActive(_isShowButton);
    }
    public void OnClickAdd()
    {
        SynthesisMachineView.instance.FindFragment(item);
    }
}
