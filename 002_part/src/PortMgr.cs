/// <summary>
/// 界面、游戏、声音三个模块之间的接口，由各自的Port在Awake时登记
/// </summary>
public static class PortMgr
{
    public static IPortUI portUI;
    public static IPortGame portGame;
    public static IPortSound portSound;
}

public interface IPortUI
{
}

public interface IPortGame
{
    // 主菜单的3D角色
    void ShowPlayerDuiZhang(bool bl);
    void SetPlayAnimPanelIndex(int index);
    void DestroyWeapon();
    void ResetWeapon(int index);
    void MoveFront();
    void MoveBack();
    void SetPlayerAction(int avatarId);
    void SetPlayerAnim(string animName);
    void MainViewSclectPlayer();
    void BackMenu();
    void MenuChangeSnowboard(int id);
    void MenuChangePlayer(int id);
    int MenuGetAutoTab();
    void SelectPlayer(bool isRandom);
    void SelectSnowboard(bool isRandom);
    void SelectWeapon(bool isRandom);

    // 关卡
    LevelFlags GetLevelFlags();
    void SetCurrLevel(LevelGameType levelGameTypeVal, int ind);
    int LevelGetScore();
    int LevelGetGold();
    void SetLevelRoad(int[] _roleId, int[] _snowboardId, int[] _weaponId, float[][,] _speedList, int[] _speedMax, int[] _acceleration, int[] _maxLife, int[] _attackValue, int[] _attackWidth, int[] _attackLength);
}

public interface IPortSound
{
    float GetFxVolume();
    float GetMusicVolume();
    void SetFxVolume(float val);
    void SetMusicVolume(float val);
    void PlayGui<T>(T sndId);
    void StopGui<T>(T sndId);
    bool IsPlayFx<T>(T sndId);
    void PlayFx<T>(T sndId);
    void StopFx<T>(T sndId);
}
