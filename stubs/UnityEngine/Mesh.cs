// Plain stand-in for the Unity engine (not Unity's code): meshes hold their vertex data and really
// combine; mesh filters hand out a mesh of their own the first time `mesh` is read, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] vertexList = new Vector3[0];
        Vector3[] normalList = new Vector3[0];
        Vector2[] uvList = new Vector2[0];
        Color32[] colorList = new Color32[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };

        public int vertexCount { get { return vertexList.Length; } }
        public Bounds bounds { get; private set; }

        /// <summary>Setting the positions keeps the other channels only when their length still fits, as Unity does.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])vertexList.Clone(); }
            set
            {
                vertexList = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                if (normalList.Length != vertexList.Length) normalList = new Vector3[0];
                if (uvList.Length != vertexList.Length) uvList = new Vector2[0];
                if (colorList.Length != vertexList.Length) colorList = new Color32[0];
                RecalculateBounds();
            }
        }
        public Color32[] colors32 { get { return (Color32[])colorList.Clone(); } set { colorList = Channel(value, colorList, "colors32"); } }

        /// <summary>A channel must have one value per vertex (or none); otherwise it is refused, as Unity does.</summary>
        T[] Channel<T>(T[] value, T[] current, string what)
        {
            if (value == null || value.Length == 0) return new T[0];
            if (value.Length != vertexList.Length)
            {
                Debug.LogError("Mesh." + what + " is too small or too large: " + value.Length + " for " + vertexList.Length + " vertices.");
                return current;
            }
            return (T[])value.Clone();
        }

        /// <summary>All triangles of all sub-meshes, in order.</summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in subMeshes) all.AddRange(s);
                return all.ToArray();
            }
            set { subMeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone() }; }
        }

        public void Clear()
        {
            vertexList = new Vector3[0];
            normalList = new Vector3[0];
            uvList = new Vector2[0];
            colorList = new Color32[0];
            subMeshes = new List<int[]> { new int[0] };
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (vertexList.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertexList[0], Vector3.zero);
            foreach (Vector3 v in vertexList) b.Encapsulate(v);
            bounds = b;
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        /// <summary>
        /// Replaces this mesh with the given ones one after another: each instance's vertices (and
        /// normals) are taken through its matrix when useMatrices, its sub-mesh's triangles are
        /// shifted to the new vertex numbers; merged into one sub-mesh or one sub-mesh each.
        /// Instances without a mesh are left out.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>(), norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<Color32> cols = new List<Color32>();
            bool hasNormals = true, hasUv = true, hasColors = true;
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine ?? new CombineInstance[0])
            {
                Mesh m = ci.mesh;
                if (m == null) continue;
                int offset = verts.Count;
                Matrix4x4 mat = useMatrices ? ci.transform : Matrix4x4.identity;
                foreach (Vector3 v in m.vertexList) verts.Add(mat.MultiplyPoint3x4(v));
                hasNormals &= m.normalList.Length == m.vertexList.Length;
                hasUv &= m.uvList.Length == m.vertexList.Length;
                hasColors &= m.colorList.Length == m.vertexList.Length;
                foreach (Vector3 n in m.normalList) norms.Add(mat.MultiplyVector(n).normalized);
                uvs.AddRange(m.uvList);
                cols.AddRange(m.colorList);
                int[] tris = ci.subMeshIndex >= 0 && ci.subMeshIndex < m.subMeshes.Count ? m.subMeshes[ci.subMeshIndex] : new int[0];
                int[] shifted = new int[tris.Length];
                for (int i = 0; i < tris.Length; i++) shifted[i] = tris[i] + offset;
                if (mergeSubMeshes) merged.AddRange(shifted); else subs.Add(shifted);
            }
            vertexList = verts.ToArray();
            normalList = hasNormals ? norms.ToArray() : new Vector3[0];
            uvList = hasUv ? uvs.ToArray() : new Vector2[0];
            colorList = hasColors ? cols.ToArray() : new Color32[0];
            subMeshes = mergeSubMeshes || subs.Count == 0 ? new List<int[]> { merged.ToArray() } : subs;
            RecalculateBounds();
        }

        internal Mesh Copy()
        {
            Mesh m = new Mesh { name = name };
            m.vertexList = vertexList; m.normalList = normalList; m.uvList = uvList; m.colorList = colorList;
            m.subMeshes = new List<int[]>(subMeshes);
            m.bounds = bounds;
            return m;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        Mesh own;

        /// <summary>
        /// The filter's own mesh: on first read a shared mesh is copied (and an empty one made when
        /// there is none), so changing it leaves the shared one alone.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                if (own != null && own == sharedMesh) return own;
                own = sharedMesh == null ? new Mesh() : sharedMesh.Copy();
                if (sharedMesh != null) own.name = sharedMesh.name + " Instance";
                sharedMesh = own;
                return own;
            }
            set { sharedMesh = own = value; }
        }
    }
}
