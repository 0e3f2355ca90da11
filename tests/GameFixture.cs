using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game once in this process, as the start does: the first scene (DataCenter.Init runs
/// once per process, as in the game) and the menu. Prefs and server settings live in a fresh folder.
/// </summary>
public static class TheGame
{
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "snowboard-tests-" + Process.GetCurrentProcess().Id);
    static bool started;

    public static void Start()
    {
        if (started) return;
        started = true;
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        EngineHost.OnQuit = () => { };
        Program.Start();
    }

    /// <summary>Loads the menu scene again and runs frames until its first view is open.</summary>
    public static void Menu()
    {
        Start();
        // The same draws in every run, so that a test sees the same race each time.
        UnityEngine.Random.InitState(1);
        EngineHost.LoadScene(Loader.MenuScene);
        EngineHost.Frames(5);
        EngineHost.Errors.Clear();
    }

    /// <summary>
    /// Goes from the menu to a race of the given level with role 100 and board 960, as the level
    /// info screen's Start does, and runs frames until the race screen is up (before the countdown).
    /// </summary>
    public static void Race(int level)
    {
        Menu();
        GameDataManager.setVal(G_DataType.P_PLAYER_ID, 100);
        GameDataManager.setVal(G_DataType.P_BOARD_ID, 960);
        PortMgr.portGame.SetCurrLevel(LevelGameType.关卡, level);
        BackBomUIInterface.instance.LevelId = level;
        Loader.GotoGame();
        for (int i = 0; i < 200 && (Application.loadedLevelName != Loader.GameScene || UIManager.FindOpenView("GameView") == null); i++)
            EngineHost.Frame();
        EngineHost.Frame();
        EngineHost.Errors.Clear();
    }

    /// <summary>Skips the opening camera and runs the countdown until the race is on.</summary>
    public static void Go()
    {
        PortMgr.portGame.CameraVersusStartSetSkip();
        for (int i = 0; i < 300 && VersusMgr.instance.GetState() != VersusState.versus; i++)
            EngineHost.Frame();
    }

    public static void Server(string settings)
    {
        File.WriteAllText(Path.Combine(DataDir, "server.txt"), settings);
    }

    /// <summary>Runs the start as its own process in a data folder of its own, typing the commands.</summary>
    public static string Run(string dataDir, params string[] commands)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe");
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        info.EnvironmentVariables["GAME_DATA_DIR"] = dataDir;
        using (Process p = Process.Start(info))
        {
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            foreach (string c in commands) p.StandardInput.WriteLine(c);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }
}
