/*
 * Writes a config object as XML to Resources/<fileName>.xml under Application.dataPath, creating
 * missing folders and overwriting any existing file. The file name is used as the root element
 * name, and the path is logged when isLog is set.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 编辑器工具：把配置写成Resources下的xml文件，根节点为文件名
/// </summary>
public static class FileUtil
{
    public static void writeConfigToFile<T>(string fileName, T config, bool isLog)
    {
        string path = Path.Combine(Path.Combine(Application.dataPath, "Resources"), fileName + ".xml");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(fileName));
        using (StreamWriter writer = new StreamWriter(path))
        {
            serializer.Serialize(writer, config);
        }
        if (isLog)
        {
            Debug.Log("写入配置 " + path);
        }
    }
}
