/*
 * One mesh piece: its renderer, its mesh and materials, and the name used to group it.
 */
using UnityEngine;

[System.Serializable]
public class MeshItemVO {
  public MeshRenderer meshRenderer;
  public Mesh mesh;
  public Material[] materialList;
  public string materialName = "";
}
