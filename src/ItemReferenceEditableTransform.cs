/*
 * Holds a named snapshot of a transform's local position, scale and rotation that can be
 * serialized and copied to or from a Unity Transform. CopyFrom captures the name and all three
 * local values, while CopyTo applies only the three local values back.
 */
using UnityEngine;

/// <summary>引用中可编辑的transform</summary>
public class ItemReferenceEditableTransform:IDataSerializable
{
    /// <summary>名字</summary>
    [DataSerializable]
    public string name;
    /// <summary>本地位置</summary>
    [DataSerializable]
    public Vector3 position;
    /// <summary>本地缩放</summary>
    [DataSerializable]
    public Vector3 scale;
    /// <summary>本地旋转</summary>
    [DataSerializable]
    public Quaternion rotation;

    /// <summary>序列化</summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        // Each field goes to the serializer by ref under its own fixed string key.
        dataSerializer.Serialize("name", ref name);
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("scale", ref scale);
        dataSerializer.Serialize("rotation", ref rotation);
    }

    /// <summary>从本对象拷贝到目标transform</summary>
    public void CopyTo(Transform transform)
    {
        // The stored name is not applied here, so the target keeps its own name.
        transform.localPosition = position;
        transform.localScale = scale;
        transform.localRotation = rotation;
    }

    /// <summary>从目标transform拷贝到本对象</summary>
    public void CopyFrom(Transform transform)
    {
        name = transform.name;
        position = transform.localPosition;
        scale = transform.localScale;
        rotation = transform.localRotation;
    }

    /// <summary>转换为字符串</summary>
    public override string ToString()
    {
        // This returns null until a name has been assigned or copied in.
        return name;
    }
}
