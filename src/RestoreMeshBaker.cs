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
    MB3_MultiMeshBaker[] mbd;
    public int separator;
    public GameObject outres;
    int с;
    [SerializeField] private GameObject canvasLoading;

    private void Awake()
    {
        // The loading canvas is shown from Awake and only hidden after the last baker finishes, so
        // Bake must be called or it never closes.
        canvasLoading.SetActive(true);

        mbd = go.GetComponentsInChildren<MB3_MultiMeshBaker>();
    }

    List<GameObject> Nextpart = new List<GameObject>();


    public void Bake()
    {
        StartCoroutine(startdir(mbd, 0, 0));
    }

    /// <summary>
    /// Bakes one slice of one baker, then schedules the next slice or the next baker; each call is
    /// a new coroutine chained from the previous one.
    /// </summary>
    IEnumerator startdir(MB3_MultiMeshBaker[] mbd, int numparent, int part)
    {
        // Realtime wait, so slow motion or a zero timeScale does not stall loading.
        yield return new WaitForSecondsRealtime(0.1f);

        var b = mbd[numparent].GetComponentInParent<MB3_TextureBaker>().objsToMesh;

        // col is the slice size; e.g. 23 objects with separator 5 gives col 4 and razn 3, so
        // slices start at 0, 4, 8 ... 20. separator must be at least 1, and when it exceeds the
        // object count each slice takes one object.
        int col = b.Count / separator;
        if (col == 0) col = 1;
        int razn = b.Count - col * separator;

        int lastcount = col + part;
        // At part 20 in that example, lastcount is 24 > 23, so it is clamped to 23 and the last
        // slice takes only what is left.
        if (lastcount > b.Count) lastcount = b.Count;


        for (int a = part; a < lastcount; a++) Nextpart.Add(b[a]);

        // Adds this slice to what the baker already holds; Apply rebuilds the combined mesh each
        // time, so each step costs more as the mesh grows.
        mbd[numparent].AddDeleteGameObjects(Nextpart.ToArray(), null, true);
        mbd[numparent].Apply();

        part = col + part;

        Nextpart.Clear();

        if (part < b.Count)
        {
            StartCoroutine(startdir(mbd, numparent, part));
        }
        else
        {

            numparent++;
            part = 0;

            if (numparent < mbd.Length)
            {
                StartCoroutine(startdir(mbd, numparent, part));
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
    IEnumerator start(MB3_MultiMeshBaker[] vars, int i)
    {
        yield return new WaitForSeconds(2);

        mbd[i].AddDeleteGameObjects(mbd[i].GetComponentInParent<MB3_TextureBaker>().objsToMesh.ToArray(), null, true);
        mbd[i].Apply();

        if (i + 1 < mbd.Length)
        {
            i++;
            StartCoroutine(start(vars, i));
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
