/*
 * Displays one lottery reward that drops into place: InitItem sets up and plays a downward
 * position tween and a scale tween from either the Normal or Super parameter sets, picks the atlas
 * by name, fills sprite and count, and spawns a copy of effect1 as a child. PlaySound plays the
 * landing sound.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class LotteryItem:MonoBehaviour {
    public UISprite itemSprite;
    public UINum itemCount;
    public UISprite tsgSprite;
    public GameObject effect1;

    public UIAtlas giftAtlas;
    public UIAtlas menuCommonAtlas;
    public UIAtlas headIconAtlas;
    /// <summary>
    /// 掉下来
    /// </summary>
    public TweenScale TWS;
    public TweenPosition TWP;

    #region 掉落动画参数
    public Vector3 fromScaleSuper;
    public Vector3 toScaleSuper;
    public float duationScaleSuper;

    public Vector3 fromScaleNormal;
    public Vector3 toScaleNormal;
    public float duationScaleNormal;

    public float toPositionSuper;
    public float duationPositionSuper;

    public float toPositionNormal;
    public float duationPositionNormal;

    #endregion



    /// <summary>
    /// Type 0 picks the Normal parameters; any other value picks Super.
    /// </summary>
    public void InitItem( ItemUI item ,int _typeScale = 0,int _typePosition = 0) {
        SetPosition( _typePosition );
        SetScale( _typeScale );
        itemSprite.atlas = GetAtlas( item.atlasName );
        itemSprite.spriteName = item.spriteName;
        itemCount.SetValue( item.count );
        GameObject obj = GameObject.Instantiate( effect1, this.transform.position, Quaternion.identity ) as GameObject;
        obj.transform.parent = this.transform;
        // Resetting local scale after parenting makes the effect match the item's scale.
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// An unrecognized name returns null, leaving the sprite without an atlas.
    /// </summary>
    private UIAtlas GetAtlas(string _atlasName) {
        switch (_atlasName) {
            case "MenuCommon":
                return menuCommonAtlas;
            case "headIcon":
                return headIconAtlas;
            case "menuGiftAltas":
                return giftAtlas;
        }
        return null;
    }

    /// <summary>
    /// 变化比例动画
    /// </summary>
    /// <param name="_index"></param>
    private void SetScale( int _index ) {
        if (_index == 0) {
            TWS.from = fromScaleNormal;
            TWS.to = toScaleNormal;
            TWS.duration = duationScaleNormal;
        } else {
            TWS.from = fromScaleSuper;
            TWS.to = toScaleSuper;
            TWS.duration = duationScaleSuper;
        }
        // Resetting before playing restarts the tween from its start values even if it has played
        // before.
        TWS.ResetToBeginning();
        TWS.PlayForward();
    }
    /// <summary>
    /// 变化位置动画
    /// </summary>
    /// <param name="_index"></param>
    private void SetPosition( int _index ) {
        if (_index == 0) {
            TWP.from = this.transform.localPosition;
            // Target is the current local position lowered by the offset; example: y 100 with
            // toPositionNormal 30 tweens from 100 to 70.
            TWP.to = this.transform.localPosition - new Vector3( 0, toPositionNormal, 0 );
            TWP.duration = duationPositionNormal;
        } else {
            TWP.from = this.transform.localPosition;
            TWP.to = this.transform.localPosition - new Vector3( 0, toPositionSuper, 0 );
            TWP.duration = duationPositionSuper;
        }
        TWP.ResetToBeginning();
        TWP.PlayForward();
    }

    public void PlaySound() {
        PortMgr.portSound.PlayFx( SndIdMenu.lottery_item_floor );
    }
}
