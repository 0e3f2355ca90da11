/*
 * A serializable record of one bundle member: its item id, its optional and floor-snap flags, and
 * its position, scale and rotation.
 */
using System;
using UnityEngine;

/// <summary>
/// 项目包成员
/// </summary>
[System.Serializable]
public class ItemBundleReferenceData
{
    // ItemsBundle预制的成员
    public string itemId;
    public bool optional;
    public bool snapToFloor;
    public Vector3 position;
    public Vector3 scale;
    public Quaternion rotation;
}
