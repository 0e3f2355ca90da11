/*
 * Declares field attributes that carry Inspector display data: a label, a group tag starting at
 * the marked field, and a hide marker. The attributes only hold data.
 */
using System;

namespace HowinInspector { }

/// <summary>
/// 编辑器面板上字段的中文名
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HowinInspectorLabel : Attribute
{
    public string label;
    public HowinInspectorLabel(string labelVal) { label = labelVal; }
}

/// <summary>
/// 编辑器面板上从此字段开始的分组名
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HowinInspectorTag : Attribute
{
    public string tag;
    public HowinInspectorTag(string tagVal) { tag = tagVal; }
}

/// <summary>
/// 编辑器面板上隐藏的字段
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HowinInspectorHide : Attribute
{
}
