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

    var meshFilters = GetComponentsInChildren<MeshFilter>();
    var meshRenderers = GetComponentsInChildren<MeshRenderer>();

    // The length is one less than meshFilters.Length because of that skipped self entry.
    var combine = new CombineInstance[meshFilters.Length - 1];
    var savePos = new Vector3[meshFilters.Length - 1];
    int i = 0;
    for (i = 1; i < meshFilters.Length; ++i) {
      combine[i - 1].mesh = meshFilters[i].sharedMesh;
      // World matrices are used, so the combined vertices come out in world space.
      combine[i - 1].transform = meshFilters[i].transform.localToWorldMatrix;
      savePos[i - 1] = meshFilters[i].transform.position;
      // Child filters and renderers are destroyed so the geometry is not drawn twice. Destroy
      // takes effect at the end of the frame, so meshFilters[i].transform can still be used below.
      Destroy(meshFilters[i]);
      // This assumes the renderer order matches the filter order index by index.
      Destroy(meshRenderers[i]);
    }

    MeshFilter mFilter = GetComponent<MeshFilter>();
    mFilter.mesh = new Mesh();
    mFilter.mesh.CombineMeshes(combine, true, true);

    transform.position = transform.InverseTransformPoint(transform.position);

    transform.rotation = currentRotation * Quaternion.Inverse(transform.rotation);
    for (i = 1; i < meshFilters.Length; ++i) {
      // Child positions are put back to the world positions saved before the parent transform was
      // changed.
      meshFilters[i].transform.position = savePos[i - 1];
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
