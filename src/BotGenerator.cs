/*
 * Spawns bots from prefabs at points placed in the scene, one SpawnPoint entry per bot type, and
 * registers each one with BotController.instance so its death is tracked. Start hides the marker
 * meshes on all points, and SetSwatMax and SetBuilding are set from outside. Start-of-level bots
 * use startPoint and get no target, while add-spawns use generatePoint and get a random
 * targetPoint. Update runs a timer that tries a SWAT add-spawn every ten seconds of scaled time.
 */
using System;
using System.Linq;

using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class BotGenerator : MonoBehaviour
{
    [Serializable]
    public class SpawnPoint
    {
        public BotType          bottype;
        public Transform[]      startPoint, generatePoint, targetPoint;
        public GameObject[]     botTypePrefabs;
    }

    public SpawnPoint[] spawnPoints;

    /// <summary>
    /// swatMax stays 0 until SetSwatMax is called, so no timed SWAT reinforcements appear before
    /// then.
    /// </summary>
    private int swatMax, swatCounter;
    private const float     swatSpawnTime = 10;
    private float           swatSpawnTimer;
    private const int       swatSpawnChance = 50;
    private Building        building;
    private Transform       botContainer;

    private void Awake()
    {
        botContainer    = new GameObject("BotContainer").transform;
        swatSpawnTimer  = swatSpawnTime;        // Set swat spawn time
    }

    private void Start()
    {
        foreach (SpawnPoint item in spawnPoints)
        {
            // Disable mesh rendering
            DisableMesh(item.startPoint.Select(p => p.gameObject).ToArray());
            DisableMesh(item.generatePoint.Select(p => p.gameObject).ToArray());
            DisableMesh(item.targetPoint.Select(p => p.gameObject).ToArray());
        }
    }

    /// <summary>
    /// Only objects carrying a MeshRenderer are touched; the points stay active so their transforms
    /// remain usable.
    /// </summary>
    private void DisableMesh(GameObject[] arr)
    {
        foreach(GameObject obj in arr)
        {
            if(obj.GetComponent<MeshRenderer>())
                obj.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public void SetSwatMax(int max)
    {
        swatMax = max;
    }

    public void SetBuilding(Building newBuilding)
    {
        building = newBuilding;
    }

    /// <summary>
    /// Every swatSpawnTime seconds of game time, while under swatMax, a roll of swatSpawnChance
    /// percent brings in a SWAT reinforcement.
    /// </summary>
    private void Update()
    {
        swatSpawnTimer -= Time.deltaTime;
        if (swatSpawnTimer <= 0)
        {
            // The timer resets on every expiry whether or not the roll succeeds, and
            // Time.deltaTime is 0 while Time.timeScale is 0, so pausing freezes it.
            swatSpawnTimer = swatSpawnTime;
            // The int overload of Random.Range excludes the upper bound, giving 0..99, and values
            // below 50 pass, a 50 in 100 chance. swatCounter only rises on a real spawn, so at
            // most swatMax bots come in this way.
            if (swatCounter < swatMax && Random.Range(0, 100) < swatSpawnChance)
            {
                SpawnSwat();
                swatCounter++;
            }
        }
    }

    public SpawnPoint GetSpawnPoint(BotType type)
    {
        // First throws InvalidOperationException when no entry has the requested type, so each
        // spawned type needs an entry.
        return spawnPoints.First(p => p.bottype == type);
    }

    // SWAT
    public void SpawnSwat()
    {
        SpawnBot(BotType.swat, SpawnType.addSpawn);
    }

    /// <summary>
    /// Generate specifit number bots with specifit type
    /// </summary>
    public void SpawnBotsInBuilding(int counts, BotType type, SpawnType spawnType)
    {
        for (int i = 0; i < counts; i++)
        {
            SpawnBot(type, spawnType);
        }
    }

    private void SpawnBot(BotType type, SpawnType spawnType)
    {
        int botPrefabInd = 0;
        Bot generatedBot = null;

        SpawnPoint spawnPoint = GetSpawnPoint(type);

        // Random offset of up to one unit on each of the x and z axes, so bots at the same point
        // do not stack.
        Vector3 shift = Vector3.left * Random.Range(-1f, 1f)   // xShift
                       + Vector3.forward * Random.Range(-1f, 1f);
        
        if (spawnType == SpawnType.startSpawn)
        {
            // Sorting by a fresh random key and taking the first element picks one point at
            // random.
            Transform point = spawnPoint.startPoint.OrderBy(p => Random.Range(0f, 1f)).First();

            botPrefabInd = Random.Range(0, spawnPoint.botTypePrefabs.Length);
            generatedBot = Object.Instantiate(
                spawnPoint.botTypePrefabs[botPrefabInd], point.position + shift, Quaternion.identity)
                    .GetComponent<Bot>();
        }
        else if (spawnType == SpawnType.addSpawn)
        {
            Transform point = spawnPoint.generatePoint.OrderBy(p => Random.Range(0f, 1f)).First();

            botPrefabInd = Random.Range(0, spawnPoint.botTypePrefabs.Length);
            generatedBot = Object.Instantiate(
                spawnPoint.botTypePrefabs[botPrefabInd], point.position + shift, Quaternion.identity)
                    .GetComponent<Bot>();

            generatedBot.targetPoint = spawnPoint.targetPoint[Random.Range(0, spawnPoint.targetPoint.Length)];
        }

        generatedBot.type = type;
        
        // Put bot to its list and set DieHandler
        if (generatedBot != null)
        {
            switch (type)
            {
                case BotType.terrorist:
                    BotController.instance.AddTerrorist(generatedBot); break;
                case BotType.swat:
                    BotController.instance.AddSwat(generatedBot); break;
                case BotType.hostages:
                    BotController.instance.AddHostage(generatedBot); break;
            }
            // Groups all spawned bots under the BotContainer object made in Awake.
            generatedBot.transform.SetParent(botContainer);
        }
    }

    public enum SpawnType
    {
        startSpawn, addSpawn
    }

    public enum BotType
    {
        terrorist, swat, hostages
    }
}
