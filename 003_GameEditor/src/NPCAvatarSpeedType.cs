/// <summary>
/// 无 is zero, so it is the value of an unset field.
/// </summary>
public enum NPCAvatarSpeedType { 无, 随机, 顺序 }
