// Stand-ins for the 3D menu scene (the character on the menu, its camera and animations; not the
// game's code): nothing is shown. The menu character keeps the role, board and weapon it was told
// to show, and the selection camera opens the selection screen when it arrives. A board
// change ends at once and gives the selection screen its tabs back (PortUI.SetClickable).
using System.Collections;
using UnityEngine;

public enum FromType { Nomal }

public class MainMenuPlayer : MonoBehaviour
{
    public static MainMenuPlayer instance;

    public Transform snowboard;
    public int playerId;
    public int snowboardId;
    public int weaponIndex = -1;

    void Awake()
    {
        instance = this;
        if (snowboard == null) snowboard = transform;
    }

    public void ShowPlayerDuiZhang(bool bl) { }
    public void SetPlayAnimPanelIndex(int index) { }
    public void DestroyWeapon(FromType from) { weaponIndex = -1; }
    public void ResetWeapon(int index) { weaponIndex = index; }
    public IEnumerator MoveFront(int step) { yield break; }
    public void MoveBack() { }
    public void SnowboardMoveBackward() { }
    public void SnowboardMoveForward() { }
    public void SetPlayerAction(int avatarId) { playerId = avatarId; }
    public void SetPlayerAnim(string animName) { }
    public void ChangeSnowboard(int id) { snowboardId = id; ((PortUI)PortMgr.portUI).SetClickable(true); }
    public void ChangeSlideBoard(int id) { snowboardId = id; }
    public void ChangePlayer(int id) { playerId = id; }
    public int GetAutoSelectTab() { return DataItemCenter.GetAutoSelectTab(); }
    public void SetRandomPlayerTab(string tabIndName) { }
    public void MovieStop() { }
    public void PlayeDown() { }
    public void GotoStop() { }
}

public class MainMenuPlayerMove : MonoBehaviour
{
    public static MainMenuPlayerMove instance;

    void Awake() { instance = this; }
    public void StopMove() { }
}

public class MainPlayerSelect : MonoBehaviour
{
    public static MainPlayerSelect instance;

    void Awake() { instance = this; }

    public void SelectPlayer()
    {
        UIManager.OpenView("SelectView", "MenuView");
    }

    public void BackMenu()
    {
        UIManager.OpenView("MenuView", "SelectView");
    }

    public void CameraUpgradeEnter() { }
    public void CameraUpgradeOut() { }
}
