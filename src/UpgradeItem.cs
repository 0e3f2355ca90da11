using UnityEngine;

/// <summary>
/// 升级界面中的一项
/// </summary>
public class UpgradeItem : MonoBehaviour
{
}
