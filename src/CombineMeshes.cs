using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CombineMeshes : MonoBehaviour {
  /// <summary>
  /// Merges every child mesh into this object's own MeshFilter. Index 0 of GetComponentsInChildren
  /// is this object itself, so it is left out of the list to merge.
  /// </summary>
  public void StartCombineMeshes() {
    Quaternion currentRotation = transform.rotation;
    transform.position = transform.TransformPoint(Vector3.zero);

    var m = GetComponentsInChildren<MeshFilter>();
    var mr = GetComponentsInChildren<MeshRenderer>();

    // The length is one less than m.Length because of that skipped self entry.
    var combine = new CombineInstance[m.Length - 1];
    var savePos = new Vector3[m.Length - 1];
    int i = 0;
    for (i = 1; i < m.Length; ++i) {
      combine[i - 1].mesh = m[i].sharedMesh;
      // World matrices are used, so the combined vertices come out in world space.
      combine[i - 1].transform = m[i].transform.localToWorldMatrix;
      savePos[i - 1] = m[i].transform.position;
      // Child filters and renderers are destroyed so the geometry is not drawn twice. Destroy
      // takes effect at the end of the frame, so m[i].transform can still be used below.
      Destroy(m[i]);
      // This assumes the renderer order matches the filter order index by index.
      Destroy(mr[i]);
    }

    MeshFilter mFilter = GetComponent<MeshFilter>();
    mFilter.mesh = new Mesh();
    mFilter.mesh.CombineMeshes(combine, true, true);

    transform.position = transform.InverseTransformPoint(transform.position);

    transform.rotation = currentRotation * Quaternion.Inverse(transform.rotation);
    for (i = 1; i < m.Length; ++i) {
      // Child positions are put back to the world positions saved before the parent transform was
      // changed.
      m[i].transform.position = savePos[i - 1];
    }
  }



  void Start() {
    StartCombineMeshes();
  }
  [ContextMenu("Test1")]
  void Test1() {
    StartCombineMeshes();
    print("__");
  }
}
