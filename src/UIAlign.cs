/// <summary>
/// 数字的对齐方式
/// </summary>
public enum UIAlign { LEFT, CENTRE, RIGHT }
