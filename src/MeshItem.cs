/*
 * Holds one combined mesh built from queued pieces. AddMesh queues a mesh with its matrix,
 * CombineMeshes merges the queue into the item's own mesh and shows it, and Clear empties and
 * hides it and hands it back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

// 合并 Mesh 物体
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshItem : MonoBehaviour {
  /// <summary>
  /// Shared by all instances only to number mesh names, so the first Init names its mesh
  /// MeshItem_1.
  /// </summary>
  private static int count = 0;


  private MeshFilter meshFilter;
  private Mesh mesh;
  private MeshRenderer render;
  public void Init() {
    ++count;
    this.meshFilter = this.GetComponent<MeshFilter>();
    this.render = this.GetComponent<MeshRenderer>();
    var newMesh = new Mesh();
    newMesh.name = "MeshItem_" + count;
    this.mesh = meshFilter.mesh = newMesh;
  }

  public void Clear() {
    mesh.Clear();
    render.enabled = false;
    MeshItemPool.self.HideItem(this);
  }

  private List<CombineInstance> meshList = new List<CombineInstance>();
  public void AddMesh(Mesh itemMesh, Matrix4x4 mat44) {
    var combine = new CombineInstance();
    combine.mesh = itemMesh;
    combine.transform = mat44;
    meshList.Add(combine);
  }
  public void AddMaterial(Material[] itemMaterialList) {
    this.render.sharedMaterials = itemMaterialList;
  }
  public void CombineMeshes() {
    mesh.CombineMeshes(meshList.ToArray());
    // Emptying the queue stops the next combine from merging these pieces again.
    meshList.Clear();
    render.enabled = true;
  }

}
