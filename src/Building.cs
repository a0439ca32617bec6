/*
 * Disables the MeshRenderer on every MeshFilter's object under this one, then gives this object's
 * MeshFilter a new empty mesh; Initialize ignores its floor count.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public void Initialize(int floorsCount)
    {
    }

    public void MakeCombineMesh()
    {
        // GetComponentsInChildren also returns this object's own filter, so its renderer is hidden
        // too.
        var filters = GetComponentsInChildren<MeshFilter>();
        foreach (var filter in filters)
        {
            Debug.Log("Combine");
            filter.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }

        transform.GetComponent<MeshFilter>().mesh = new Mesh();
    }
}
