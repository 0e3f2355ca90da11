using System;
using System.Drawing.Design;
using System.Windows.Forms;

  /// <summary>
  /// Attribute to serialize properties and fields.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
  public class DataSerializable : System.Attribute {
    /// <summary>
    /// Factory used on numerical list data serializable.
    /// </summary>
    public Type factory;

    /// <summary>
    /// Default value for int fields.
    /// </summary>
    public int defaultValueInt;

    /// <summary>
    /// Default value for float fields.
    /// </summary>
    public float defaultValueFloat;

    /// <summary>
    /// Default value for string fields.
    /// </summary>
    public string defaultValueString;

    /// <summary>
    /// Default value for V1 vector (Vector4, Vector3, Vector2).
    /// </summary>
    public float defaultValueV1;

    /// <summary>
    /// Default value for V2 vector (Vector4, Vector3, Vector2).
    /// </summary>
    public float defaultValueV2;

    /// <summary>
    /// Default value for V3 vector (Vector4, Vector3, Vector2).
    /// </summary>
    public float defaultValueV3;

    /// <summary>
    /// Determine if the field will be inline edited or not.
    /// </summary>
    public bool inlineEditing = true;

    /// <summary>
    /// Determine if the field will be editable.
    /// </summary>
    public bool editable = true;
  }
