/*
 * Shows one of two badges on a UI entry: a red-point marker or a count of new fragments. The
 * fragment count is summed over fragment ids gathered from the role, snowboard or weapon lists,
 * chosen by a type number. Opening either badge first hides both, so at most one is visible after
 * an open call. When DataController.instance.isPure is set, an opened badge stays hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IndexData:MonoBehaviour {
    public int index;

    public GameObject redPointObj;

    public UILabel fragmentNum;
    public GameObject fragmentObj;

    /// <summary>
    /// Hides both badges so that the badge shown next is the only one visible.
    /// </summary>
    private void SetCurShow() {
        if (redPointObj.activeSelf) {
            redPointObj.SetActive( false );
        }
        if (fragmentObj.activeSelf) {
            fragmentObj.SetActive( false );
        }
    }
    /// <summary>
    /// 红点
    /// </summary>
    /// <param name="_isActive"></param>
    private void ShowRedPoint( bool _isActive ) {
        if (_isActive) {
            // Showing follows the pure-mode flag, while hiding is unconditional.
            redPointObj.SetActive( !DataController.instance.isPure );
        } else {
            redPointObj.SetActive( _isActive );
        }
        
    }
    public void OpenTip() {
        SetCurShow();
        ShowRedPoint( true );
    }
    public void CloseTip() {
        ShowRedPoint( false );
    }

    #region 碎片
    /// <summary>
    /// 碎片提示
    /// </summary>
    /// <param name="_isActive"></param>
    private void ShowFragmentObj( bool _isActive ) {
        if (_isActive) {
            fragmentObj.SetActive( !DataController.instance.isPure );
        } else {
            fragmentObj.SetActive( _isActive );
        }

    }
    public void OpenFragment( int _type ) {
        int num = 0;
        int[] fragmentIds = GetFragmentIds( _type );
        for (int i = 0; i < fragmentIds.Length; i++) {
            num += UILocalData.GetNewFragment( fragmentIds[i] );
        }
        // When no fragment is new, returns before touching the label or visibility, so whatever
        // badge was showing stays as it was.
        if (num <= 0) {
            return;
        }
        // Example: ids 5 and 7 with 2 and 0 new fragments give num 2 and the label "2".
        fragmentNum.text =  "" + num;
        SetCurShow();
        ShowFragmentObj( true );
    }
    /// <summary>
    /// Type 0 reads roles, 1 snowboards and 2 weapons; weapons are first collapsed by
    /// SequenceWeapon so only one variant per run of equal weaponBase contributes ids.
    /// </summary>
    private int[] GetFragmentIds( int _type ) {
        List<int> fragmentIds = new List<int>();
        switch (_type) {
            case 0:
                for (int i = 0; i < DataCenter.dataRoleList.Count; i++) {
                    for (int j = 0; j < DataCenter.dataRoleList[i].GetFragments().Length; j++) {
                        fragmentIds.Add( DataCenter.dataRoleList[i].GetFragments()[j] );
                    }
                }
                return fragmentIds.ToArray();
            case 1:
                for (int i = 0; i < DataCenter.dataSnowboardList.Count; i++) {
                    for (int j = 0; j < DataCenter.dataSnowboardList[i].GetFragments().Length; j++) {
                        fragmentIds.Add( DataCenter.dataSnowboardList[i].GetFragments()[j] );
                    }
                }
                return fragmentIds.ToArray();
            case 2:
                List<DataWeaponVO> newWeaponList = SequenceWeapon( DataCenter.dataWeaponList );
                for (int i = 0; i < newWeaponList.Count; i++) {
                    for (int j = 0; j < newWeaponList[i].GetFragments().Length; j++) {
                        fragmentIds.Add( newWeaponList[i].GetFragments()[j] );
                    }
                }
                return fragmentIds.ToArray();
            default: return null;
        }
    }

    /// <summary>
    /// Compares each weapon only with the last kept entry, so only adjacent weapons sharing
    /// weaponBase are merged. Example: A(base 1, level 1), B(base 1, level 2, owned), C(base 2)
    /// gives [B, C], with B taking A's order.
    /// </summary>
    private List<DataWeaponVO> SequenceWeapon(List<DataWeaponVO> _weaponList) {
        if (_weaponList.Count <= 0) {
            return null;
        }

        List<DataWeaponVO> tempList = new List<DataWeaponVO>();
        tempList.Add( _weaponList[0] );

        for (int i = 1; i < _weaponList.Count; i++) {
            if (_weaponList[i].weaponBase == tempList[tempList.Count - 1].weaponBase) {
                if (DataItemCenter.GetItemCount( _weaponList[i].id ) > 0) {
                    // A replacement must be owned and at least the kept entry's class level.
                    if (_weaponList[i].classLevel >= tempList[tempList.Count - 1].classLevel) {
                        int equipOrder = tempList[tempList.Count - 1].order;
                        tempList.RemoveAt( tempList.Count - 1 );
                        tempList.Add( _weaponList[i] );
                        // Writes into the weapon object itself, carrying the replaced entry's
                        // order value over.
                        tempList[tempList.Count - 1].order = equipOrder;
                    }
                }
            } else {
                tempList.Add( _weaponList[i] );
            }
        }
        return tempList;
    }

    public void CloseFragment() {
        ShowFragmentObj( false );
    }
    #endregion

}
