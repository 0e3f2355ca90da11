/*
 * Reads and writes level data as XML with one Serialize walk per object. Each IDataSerializable
 * calls DataSerializer.Serialize for every field, and the isLoading flag decides whether a call
 * writes the field's current value to an attribute or overwrites the field from that attribute.
 * Save builds a new document under the given root element and returns indented text without a
 * declaration, and Load parses text and walks its document element. An array becomes a child
 * element with one item element per entry, each handled by a nested DataSerializer, while a
 * factory maps entries to type numbers and names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 可以读写的关卡数据：Serialize里对每个字段调用一次dataSerializer.Serialize，读写共用
/// </summary>
public interface IDataSerializable
{
    void Serialize(DataSerializer dataSerializer);
}

/// <summary>
/// 数组元素的工厂：写入时记下元素的类型号，读取时按类型号创建元素
/// </summary>
public interface IDataSerializableFactory
{
    int GetSerializableType(IDataSerializable data);
    IDataSerializable GetInstance(int type);
    Dictionary<int, string> GetTypes();
}

/// <summary>
/// 只有一种元素类型的工厂
/// </summary>
public class DefaultDataSerializableFactory<T> : IDataSerializableFactory where T : IDataSerializable, new()
{
    /// <summary>
    /// There is one shared instance per T, and every entry maps to type 0, so no type attribute is
    /// ever written for these entries.
    /// </summary>
    private static DefaultDataSerializableFactory<T> factory = new DefaultDataSerializableFactory<T>();

    public static DefaultDataSerializableFactory<T> Instance
    {
        get { return factory; }
    }

    public int GetSerializableType(IDataSerializable data)
    {
        return 0;
    }

    public IDataSerializable GetInstance(int type)
    {
        return new T();
    }

    public Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> result = new Dictionary<int, string>();
        result[0] = typeof(T).Name;
        return result;
    }
}

public class ItemReferenceFactory : DefaultDataSerializableFactory<ItemReference>
{
}

public class ItemReferenceEditableTransformFactory : DefaultDataSerializableFactory<ItemReferenceEditableTransform>
{
}

/// <summary>
/// 关卡数据的xml读写：字段写成节点的属性，数组写成子节点，每个元素一个item节点，
/// 类型号不是0时记下工厂给的类型名（type="Coins"），等于默认值的字段不写；读取时没有的字段保持原值（字段的默认值）
/// </summary>
public class DataSerializer
{
    private XmlElement element;
    /// <summary>
    /// When true, every Serialize call reads from element; when false, every call writes to it.
    /// </summary>
    private bool isLoading;

    public DataSerializer(XmlElement elementVal, bool isLoadingVal)
    {
        element = elementVal;
        isLoading = isLoadingVal;
    }

    /// <summary>
    /// 把数据写成xml文本
    /// </summary>
    public static string Save(string rootName, IDataSerializable data)
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement(rootName);
        doc.AppendChild(root);
        data.Serialize(new DataSerializer(root, false));
        using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            using (XmlWriter xml = XmlWriter.Create(writer, settings))
            {
                doc.Save(xml);
            }
            return writer.ToString();
        }
    }

    /// <summary>
    /// 从xml文本读回数据
    /// </summary>
    public static void Load(string xmlText, IDataSerializable data)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlText);
        data.Serialize(new DataSerializer(doc.DocumentElement, true));
    }

    private void SerializeText(string name, ref string text)
    {
        if (isLoading)
        {
            // A missing attribute leaves text unchanged, so the field keeps the value it had
            // before loading.
            if (element.HasAttribute(name))
            {
                text = element.GetAttribute(name);
            }
        }
        else if (text != null)
        {
            // Only non-null text is written, so a null string field produces no attribute.
            element.SetAttribute(name, text);
        }
    }

    private static string Format(float val)
    {
        // The round-trip "R" format with the invariant culture keeps the exact float and always
        // uses '.' as the decimal point, which leaves the comma free to separate vector parts.
        return val.ToString("R", CultureInfo.InvariantCulture);
    }

    private static float ParseFloat(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private void SerializeFloats(string name, float[] values)
    {
        // Writing joins the values with commas, so a Vector3 (1, 2.5, 0) becomes "1,2.5,0".
        // Loading starts from null, so only an attribute that is present gets parsed.
        string text = isLoading ? null : string.Join(",", Array.ConvertAll(values, Format));
        SerializeText(name, ref text);
        if (isLoading && text != null)
        {
            string[] parts = text.Split(',');
            // Extra parts are ignored and missing parts leave the earlier values in place. For
            // example, loading "3" into a Vector2 (1, 2) gives (3, 2).
            for (int i = 0; i < values.Length && i < parts.Length; i++)
            {
                values[i] = ParseFloat(parts[i]);
            }
        }
    }

    public void Serialize(string name, ref string value)
    {
        SerializeText(name, ref value);
    }

    public void Serialize(string name, ref int value)
    {
        // The current value is formatted first so that, when the attribute is absent on load,
        // parsing it back leaves the field unchanged. Saving runs the same round trip.
        string text = value.ToString(CultureInfo.InvariantCulture);
        SerializeText(name, ref text);
        value = int.Parse(text, CultureInfo.InvariantCulture);
    }

    public void Serialize(string name, ref float value)
    {
        string text = Format(value);
        SerializeText(name, ref text);
        value = ParseFloat(text);
    }

    public void Serialize(string name, ref bool value)
    {
        string text = value ? "true" : "false";
        SerializeText(name, ref text);
        // Any stored text other than exactly "true" loads as false.
        value = text == "true";
    }

    public void Serialize(string name, ref Vector2 value)
    {
        float[] v = { value.x, value.y };
        SerializeFloats(name, v);
        value = new Vector2(v[0], v[1]);
    }

    public void Serialize(string name, ref Vector3 value)
    {
        float[] v = { value.x, value.y, value.z };
        SerializeFloats(name, v);
        value = new Vector3(v[0], v[1], v[2]);
    }

    public void Serialize(string name, ref Quaternion value)
    {
        float[] v = { value.x, value.y, value.z, value.w };
        SerializeFloats(name, v);
        value = new Quaternion(v[0], v[1], v[2], v[3]);
    }

    /// <summary>
    /// 枚举按名字读写
    /// </summary>
    public void Serialize<T>(string name, ref T value) where T : struct
    {
        // Enum values are written by name through ToString and read back with Enum.Parse, which
        // throws on a name the enum does not define.
        string text = value.ToString();
        SerializeText(name, ref text);
        value = (T)Enum.Parse(typeof(T), text);
    }

    public void Serialize<T>(string name, ref T[] value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        if (isLoading)
        {
            // The array lives in a child element named after the field; when that element is
            // absent, the array keeps its current value.
            XmlElement list = element[name];
            if (list == null)
            {
                return;
            }
            List<T> result = new List<T>();
            foreach (XmlNode node in list.ChildNodes)
            {
                XmlElement itemElement = node as XmlElement;
                if (itemElement == null) continue;
                int type = 0;
                foreach (KeyValuePair<int, string> pair in factory.GetTypes())
                {
                    // The entry's type attribute is matched against the factory's names. When
                    // nothing matches, including when there is no attribute, type stays 0.
                    if (pair.Value == itemElement.GetAttribute("type")) type = pair.Key;
                }
                T item = (T)factory.GetInstance(type);
                item.Serialize(new DataSerializer(itemElement, true));
                result.Add(item);
            }
            // Loading always replaces the array with a new one built from the item elements in
            // document order.
            value = result.ToArray();
        }
        else if (value != null)
        {
            XmlElement list = element.OwnerDocument.CreateElement(name);
            element.AppendChild(list);
            foreach (T item in value)
            {
                XmlElement itemElement = element.OwnerDocument.CreateElement("item");
                int type = factory.GetSerializableType(item);
                if (type != 0)
                {
                    // Type 0 writes no attribute, which matches how loading falls back to type 0.
                    itemElement.SetAttribute("type", factory.GetTypes()[type]);
                }
                list.AppendChild(itemElement);
                item.Serialize(new DataSerializer(itemElement, false));
                // 与工厂新建的元素相同的值（字段的默认值）不写，读取时保持默认值
                XmlElement defaults = element.OwnerDocument.CreateElement("item");
                // The defaults element is never attached to the document and is used only for
                // comparison. Only attributes are compared and removed, so nested array child
                // elements written into the item always stay.
                factory.GetInstance(type).Serialize(new DataSerializer(defaults, false));
                foreach (XmlAttribute attribute in defaults.Attributes)
                {
                    if (itemElement.GetAttribute(attribute.Name) == attribute.Value) itemElement.RemoveAttribute(attribute.Name);
                }
            }
        }
    }
}
