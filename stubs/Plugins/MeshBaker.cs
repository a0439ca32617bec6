// Stand-in for Mesh Baker: the bakers keep the set of objects in their combined mesh; building the mesh is the renderer's work.
using System.Collections.Generic;
using UnityEngine;

public class MB3_TextureBaker : MonoBehaviour
{
    public List<GameObject> objsToMesh;
}

public class MB3_MultiMeshBaker : MonoBehaviour
{
    private readonly List<GameObject> objsInMesh = new List<GameObject>();

    public void AddDeleteGameObjects(GameObject[] gos, GameObject[] deleteGOs, bool disableRendererInSource)
    {
        foreach (GameObject go in deleteGOs ?? new GameObject[0])
        {
            objsInMesh.Remove(go);
        }
        foreach (GameObject go in gos)
        {
            objsInMesh.Add(go);
            MeshRenderer source = go.GetComponent<MeshRenderer>();
            if (disableRendererInSource && source != null)
            {
                source.enabled = false;
            }
        }
    }

    /// <summary>Would rebuild the combined mesh; there is no renderer here.</summary>
    public void Apply()
    {
    }
}
