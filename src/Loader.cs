/*
 * Goto saves the previous and the new target in static fields, then loads the Loading scene
 * synchronously. The Loader in that scene reads the static target in Start and loads it
 * asynchronously. If no target was ever set, as on first launch, it loads the menu.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 切换场景：先进入Loading场景显示进度条，Loading场景里的Loader再异步加载目标场景；
/// 首次启动时目标为空，加载主菜单
/// </summary>
public class Loader : MonoBehaviour
{
    public const string LoadingScene = "Loading";
    public const string MenuScene = "Menu";
    public const string GameScene = "Game";

    private static string lastLevel = "";
    private static string level = "";

    public static string GetLastLevel()
    {
        return lastLevel;
    }

    public static string GetLevel()
    {
        return level;
    }

    public static void GotoGame()
    {
        Goto(GameScene);
    }

    public static void GotoMenu()
    {
        Goto(MenuScene);
    }

    private static void Goto(string levelName)
    {
        // Saved before overwriting, so GetLastLevel returns the scene that was requested before
        // this one.
        lastLevel = level;
        level = levelName;
        Application.LoadLevel(LoadingScene);
    }

    IEnumerator Start()
    {
        yield return Application.LoadLevelAsync(level.Length == 0 ? MenuScene : level);
    }
}
