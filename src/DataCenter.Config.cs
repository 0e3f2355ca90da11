/*
 * Loads an XML config table from Resources by name and deserializes the whole file as a List<T>
 * whose root element carries the table name, then passes that name to callback.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public partial class DataCenter
{
    /// <summary>
    /// 读取Resources/Config下的配置表：根节点下每个子节点是一行，行的属性即VO的XmlAttribute
    /// </summary>
    static void LoadConfig<T>(string nameStr, ref List<T> list)
    {
        TextAsset asset = Resources.Load("Config/" + nameStr) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("未找到配置表：" + nameStr);
            // When the asset is missing, the list is left unchanged and callback is not called.
            return;
        }
        XmlSerializer serializer = new XmlSerializer(typeof(List<T>), new XmlRootAttribute(nameStr));
        using (StringReader reader = new StringReader(asset.text))
        {
            list = (List<T>)serializer.Deserialize(reader);
        }
        if (callback != null) callback(nameStr);
    }
}
