/*
 * Pairs a base model with child renderers and index-matched locked and unlocked materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Joyment;
using Howin;

[System.Serializable]
public class LevelViewItemModel {
	public GameObject modelList;
	public GameObject[] childModelList;
	public Material[] LockMat;
	public Material[] UnLockMat;
}

