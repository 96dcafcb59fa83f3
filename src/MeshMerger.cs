/*
 * Merges several meshes into one skinned mesh on this object. When no mesh filters are assigned,
 * it gathers them from this object and its children. A first pass counts vertices, normals,
 * triangle indices and UVs to size the arrays. A second pass copies the data and makes each source
 * transform a bone with full weight over its own vertices, so each part still follows its own
 * object. The source renderers are disabled, and this object's renderer is replaced by a skinned
 * one that uses the first material found unless one was assigned.
 */
using UnityEngine;
 
public class MeshMerger : MonoBehaviour {
    public MeshFilter[] meshFilters;
    public Material material;
 
 
    // Use this for initialization
    void Start()
    {
        if (meshFilters.Length == 0)
        {
            Component[] componentArray = GetComponentsInChildren(typeof(MeshFilter));
            meshFilters = new MeshFilter[componentArray.Length];
            int index = 0;
            foreach (Component component in componentArray)
            {
                meshFilters[index++] = (MeshFilter)component;
            }
        }
 
        int vertNum = 0;
        int normNum = 0;
        int triNum = 0;
        int uvNum = 0;
        foreach (MeshFilter meshFilter in meshFilters)
        {
            vertNum += meshFilter.mesh.vertices.Length;
            normNum += meshFilter.mesh.normals.Length;
            triNum += meshFilter.mesh.triangles.Length;
            uvNum += meshFilter.mesh.uv.Length;
 
            // Only the first filter's material is taken, and only when none was set.
            if (material == null)
            {
                material = meshFilter.gameObject.renderer.material;
            }
        }
 
        Vector3[] vertices = new Vector3[vertNum];
        Vector3[] normals = new Vector3[normNum];
        Transform[] bones = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] boneWeights = new BoneWeight[vertNum];
        int[] triangles = new int[triNum];
        Vector2[] texcoords = new Vector2[uvNum];
 
        int vertexIndex = 0;
        int normalIndex = 0;
        int triangleIndex = 0;
        int boneIndex = 0;
        int uvIndex = 0;
 
        foreach (MeshFilter meshFilter in meshFilters)
        {
            foreach (int triangle in meshFilter.mesh.triangles)
            {
                // Indices are shifted by the vertices already copied. If the first mesh has 4
                // vertices, the second mesh's index 0 becomes 4. Triangles are copied before this
                // mesh's vertices advance vertexIndex.
                triangles[triangleIndex++] = triangle + vertexIndex;
            }
 
            bones[boneIndex] = meshFilter.transform;
            // An identity bind pose keeps vertices in the bone's local space, so the bone's
            // transform places them.
            bindPoses[boneIndex] = Matrix4x4.identity;
 
            foreach (Vector3 vertex in meshFilter.mesh.vertices)
            {
                // Each vertex is bound only to its own mesh's bone, with full weight.
                boneWeights[vertexIndex].weight0 = 1;
                boneWeights[vertexIndex].boneIndex0 = boneIndex;
                vertices[vertexIndex++] = vertex;
            }
 
            foreach (Vector3 normal in meshFilter.mesh.normals)
            {
                normals[normalIndex++] = normal;
            }
 
            foreach (Vector2 texcoord in meshFilter.mesh.uv)
            {
                texcoords[uvIndex++] = texcoord;
            }
 
            boneIndex++;
 
            MeshRenderer meshRenderer = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            if (meshRenderer)
            {
                // Hiding the source renderers keeps each part from being drawn twice.
                meshRenderer.enabled = false;
            }
        }
 
        Mesh mesh = new Mesh();
        mesh.name = gameObject.name;
       
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.boneWeights = boneWeights;
        mesh.uv = texcoords;
       
        mesh.triangles = triangles;
        mesh.bindposes = bindPoses;
 
        // An object holds one renderer, so its own hidden one makes room for the skinned one.
        MeshRenderer ownRenderer = gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (ownRenderer)
        {
            // Destroy is deferred to the end of the frame, so the immediate form is needed before
            // the skinned renderer is added.
            DestroyImmediate(ownRenderer);
        }
 
        SkinnedMeshRenderer meshRnd = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
        meshRnd.sharedMesh = mesh;
        meshRnd.bones = bones;
        // The renderer is now the newly added skinned renderer.
        renderer.material = material;
    }
}
