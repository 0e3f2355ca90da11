// Stand-in for the game server's parameters (not the server): they come from the settings file
// server.txt ("key=value" lines) in Application.persistentDataPath, else the caller's default.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ServerData
{
    static Dictionary<string, string> Params
    {
        get
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string path = Path.Combine(Application.persistentDataPath, "server.txt");
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) dic[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
            return dic;
        }
    }

    public static int GetIntParam(string key, int defVal)
    {
        string val;
        int result;
        return Params.TryGetValue(key, out val) && int.TryParse(val, out result) ? result : defVal;
    }

    public static string GetStringParam(string key, string defVal)
    {
        string val;
        return Params.TryGetValue(key, out val) ? val : defVal;
    }
}
