using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feeds each baker's objects to Mesh Baker in slices across frames, keeping the loading canvas up
/// until every baker is done.
/// </summary>
public class RestoreMeshBaker : MonoBehaviour
{
    public GameObject go;
    MB3_MultiMeshBaker[] bakers;
    public int separator;
    public GameObject outres;
    int с;
    [SerializeField] private GameObject canvasLoading;

    private void Awake()
    {
        // The loading canvas is shown from Awake and only hidden after the last baker finishes, so
        // Bake must be called or it never closes.
        canvasLoading.SetActive(true);

        bakers = go.GetComponentsInChildren<MB3_MultiMeshBaker>();
    }

    List<GameObject> Nextpart = new List<GameObject>();


    public void Bake()
    {
        StartCoroutine(BakeSlice(bakers, 0, 0));
    }

    /// <summary>
    /// Bakes one slice of one baker, then schedules the next slice or the next baker; each call is
    /// a new coroutine chained from the previous one.
    /// </summary>
    IEnumerator BakeSlice(MB3_MultiMeshBaker[] bakers, int numparent, int part)
    {
        // Realtime wait, so slow motion or a zero timeScale does not stall loading.
        yield return new WaitForSecondsRealtime(0.1f);

        var objects = bakers[numparent].GetComponentInParent<MB3_TextureBaker>().objsToMesh;

        // E.g. 23 objects with separator 5 give sliceSize 4 and remainder 3, so
        // slices start at 0, 4, 8 ... 20. separator must be at least 1, and when it exceeds the
        // object count each slice takes one object.
        int sliceSize = objects.Count / separator;
        if (sliceSize == 0) sliceSize = 1;
        int remainder = objects.Count - sliceSize * separator;

        int lastcount = sliceSize + part;
        // At part 20 in that example, lastcount is 24 > 23, so it is clamped to 23 and the last
        // slice takes only what is left.
        if (lastcount > objects.Count) lastcount = objects.Count;


        for (int a = part; a < lastcount; a++) Nextpart.Add(objects[a]);

        // Adds this slice to what the baker already holds; Apply rebuilds the combined mesh each
        // time, so each step costs more as the mesh grows.
        bakers[numparent].AddDeleteGameObjects(Nextpart.ToArray(), null, true);
        bakers[numparent].Apply();

        part = sliceSize + part;

        Nextpart.Clear();

        if (part < objects.Count)
        {
            StartCoroutine(BakeSlice(bakers, numparent, part));
        }
        else
        {

            numparent++;
            part = 0;

            if (numparent < bakers.Length)
            {
                StartCoroutine(BakeSlice(bakers, numparent, part));
            }
            else
            {
                canvasLoading.SetActive(false);
                // Ends the chain; every baker has been processed.
                StopAllCoroutines();
            }

        }


    }

    /// <summary>
    /// Bakes each baker's whole list in one call, two scaled seconds apart.
    /// </summary>
    IEnumerator BakeWhole(MB3_MultiMeshBaker[] bakers, int i)
    {
        yield return new WaitForSeconds(2);

        bakers[i].AddDeleteGameObjects(bakers[i].GetComponentInParent<MB3_TextureBaker>().objsToMesh.ToArray(), null, true);
        bakers[i].Apply();

        if (i + 1 < bakers.Length)
        {
            i++;
            StartCoroutine(BakeWhole(bakers, i));
        }
        else
        {
            StopAllCoroutines();


        }
    }



    void Update()
    {

    }
}
