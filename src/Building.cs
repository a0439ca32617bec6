using UnityEngine;

public class Building : MonoBehaviour
{
    public void Initialize(int floorsCount)
    {
    }

    public void MakeCombineMesh()
    {
        var mesh = GetComponentsInChildren<MeshFilter>();
        foreach (var t in mesh)
        {
            Debug.Log("Combine");
            // Hides every child renderer, including this object's own if it has one, so only
            // whatever mesh is assigned next gets drawn.
            t.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }

        transform.GetComponent<MeshFilter>().mesh = new Mesh();
    }
}
