/*
 * Builds an endless road and its traffic around the player's car, which is spawned at load. Awake
 * registers the shared Instance, picks the player's car prefab and, in one-on-one mode, adds a
 * rival car. Each frame, Update does four things in order. It adds random road pieces end to end
 * until the road reaches SpawnAheadDistance past the player's z. It destroys pieces far enough
 * behind. When the player nears the next traffic mark, it spawns a group of traffic cars and sets
 * a new mark. It destroys traffic left behind. Lane centres come from GetLanePosition, which the
 * spawning code and the gizmos share.
 */
using System.Collections.Generic;
using UnityEngine;

public class Track : MonoBehaviour
{
    public GameObject[] CarPrefabs;
    public GameObject OpponentPrefab;
    [HideInInspector]
    public Car Player;
    [HideInInspector]
    public Car Opponent;

    /// <summary>
    /// Z coordinate where the next road piece will start; it only grows as pieces are appended.
    /// </summary>
    public float SpawnedLength;

    [Header("Track Spawning")]
    [Tooltip("Parent gameobject for all spawned track parts.")]
    public GameObject PartParent;

    [Tooltip("Prefabs that spawn ahead of the player.")]
    public GameObject[] Parts;
    [Tooltip("How much ahead will the track spawn.")]
    public float SpawnAheadDistance;
    [Tooltip("How much behind should a track part be to be destroyed.")]
    public float DespawnDistance;
    public List<GameObject> SpawnedParts = new List<GameObject>();

    [Header("Player Spawning")]
    [Tooltip("How much ahead will the car spawn.")]
    public float CarSpawnDistance;
    [Tooltip("What lane will the car spawn in.")]
    public int CarSpawnLane;

    [Header("Track Lanes")]
    [Tooltip("Total number of lanes")]
    public int LaneNumber;
    [Tooltip("Lane width without the line.")]
    public float LaneWidth;
    [Tooltip("Lane separating line width.")]
    public float LaneLineWidth;

    [Header("Traffic Spawning")]
    [Tooltip("Time it takes to make the game most difficult by spawning more traffic.")]
    public float MaxDifficultyTime;

    [Tooltip("GameObject to parent spawned traffic under.")]
    public GameObject TrafficParent;
    [Tooltip("Traffic prefabs to spawn.")]
    public GameObject[] TrafficCarPrefabs;
    [Tooltip("Distance at which to spawn opponent.")]
    public float OpponentSpawnStartDistance;
    [Tooltip("Distance at which to start spawning traffic.")]
    public float TrafficSpawnStartDistance;
    [Tooltip("How far ahead to spawn traffic.")]
    public float TrafficSpawnAheadDistance;
    [Tooltip("Starting minimum distance between cars before a new car is spawned.")]
    public float StartingMinTrafficSpawnDistance;
    [Tooltip("Ending minimum distance between cars before a new car is spawned.")]
    public float EndingMinTrafficSpawnDistance;
    [Tooltip("Starting maximum distance between cars before a new car is spawned.")]
    public float StartingMaxTrafficSpawnDistance;
    [Tooltip("Ending Maximum distance between cars before a new car is spawned.")]
    public float EndingMaxTrafficSpawnDistance;
    [Tooltip("How much does the distance deviate when spawning traffic.")]
    public float TrafficSpawnDistanceDeviation;
    [Tooltip("Maximum number of cars that can be spawned.")]
    public int MaximumTrafficCarsToSpawn;
    [Tooltip("Starting Chance for another car spawn.")]
    public float StartingTrafficCarSpawnChance;
    [Tooltip("Ending Chance for another car spawn.")]
    public float EndingTrafficCarSpawnChance;
    [Tooltip("How much does the traffic need to be behind to get despawned.")]
    public float TrafficDespawnDistance;


    /// <summary>
    /// Z coordinate the next traffic group is spawned around; the spawn happens once the player is
    /// within TrafficSpawnAheadDistance of it.
    /// </summary>
    private float nextTrafficSpawnDistance;
    public List<GameObject> SpawnedTraffic = new List<GameObject>();


    public static Track Instance;
    private void Awake()
    {
        // Static access point; the last Track to run Awake wins.
        Instance = this;


        // Without GameInfo, the player gets the car whose Name is "Oldie".
        string SelectedCar = "Oldie";
        if (GameInfo.Instance != null)
        {
            SelectedCar = GameInfo.Instance.SelectedCar;
        }



        // If no prefab's Car.Name matches, the first prefab is used.
        GameObject go = CarPrefabs[0];
        foreach (GameObject cp in CarPrefabs)
        {
            Car c = cp.GetComponent<Car>();
            if (c.Name.Equals(SelectedCar))
            {
                go = cp;
                break;
            }
        }

        Player = Instantiate(go, new Vector3(GetLanePosition(CarSpawnLane), 0, CarSpawnDistance), Quaternion.identity).GetComponent<Car>();
        Player.Control = CarControlType.Player;
        Player.name = "Player";
        Player.transform.parent = transform;

        if (GameInfo.Instance != null && GameInfo.Instance.GameType == GameType.OneOnOne)
        {
            // The rival always starts in lane 1, at its own start distance rather than the
            // player's.
            Opponent = Instantiate(OpponentPrefab, new Vector3(GetLanePosition(1), 0, OpponentSpawnStartDistance), Quaternion.identity).GetComponent<Car>();
            Opponent.Control = CarControlType.Opponent;
            Opponent.name = "Opponent";
            Opponent.transform.parent = transform;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        nextTrafficSpawnDistance = TrafficSpawnStartDistance;
    }

    // Update is called once per frame
    void Update()
    {
        float carDistance = Player.transform.position.z;
        // A loop rather than a single spawn, so a large jump in distance or a short piece still
        // fills the whole look-ahead in one frame.
        while (SpawnedLength < (carDistance + SpawnAheadDistance))
        {
            //Spawn new track part

            GameObject part = Parts[Random.Range(0, Parts.Length)];
            // Each piece starts exactly where the previous one ended. Its TrackPart.Length is
            // ready right after this, because Awake runs during Instantiate for an active prefab.
            GameObject spawnedPart = Instantiate(part, Vector3.forward * SpawnedLength, Quaternion.identity);
            spawnedPart.name = part.name;
            spawnedPart.transform.parent = PartParent.transform;
            SpawnedParts.Add(spawnedPart);

            TrackPart tp = spawnedPart.GetComponent<TrackPart>();
            // Advances by the measured renderer length plus the per-piece offset, so pieces can
            // overlap or leave gaps as set up.
            SpawnedLength += tp.Length + tp.LenghtOffset;
        }

        //Despawn track part

        List<GameObject> toRemove = new List<GameObject>();

        foreach (GameObject part in SpawnedParts)
        {
            TrackPart tp = part.GetComponent<TrackPart>();
            // A piece is removed only once its far end is more than DespawnDistance behind the
            // player.
            if ((tp.transform.position.z + tp.Length + DespawnDistance) < carDistance)
            {
                //Destroy
                toRemove.Add(part);
            }
        }

        // Removal happens in a second pass because changing SpawnedParts inside the foreach above
        // would throw.
        foreach (GameObject go in toRemove)
        {
            Destroy(go);
            SpawnedParts.Remove(go);
        }


        //Traffic Spawning
        if (carDistance + TrafficSpawnAheadDistance > nextTrafficSpawnDistance)
        {
            SpawnTraffic(nextTrafficSpawnDistance);

            //Set Distance for the next traffic spawn
            float minSpawnDistance = Mathf.Lerp(StartingMinTrafficSpawnDistance, EndingMinTrafficSpawnDistance, Mathf.Clamp01(Time.timeSinceLevelLoad / MaxDifficultyTime));
            // Both gap bounds move linearly from starting to ending values over MaxDifficultyTime
            // seconds. For example, with a starting minimum of 20, an ending minimum of 10 and
            // MaxDifficultyTime 60, the minimum is 15 at 30 s and stays at 10 after 60 s.
            float maxSpawnDistance = Mathf.Lerp(StartingMaxTrafficSpawnDistance, EndingMaxTrafficSpawnDistance, Mathf.Clamp01(Time.timeSinceLevelLoad / MaxDifficultyTime));
            // Measured from the player's current look-ahead point, not from the last spawn point.
            nextTrafficSpawnDistance = carDistance + TrafficSpawnAheadDistance + Random.Range(minSpawnDistance, maxSpawnDistance);
        }


        //Traffic Despawn
        List<GameObject> trafficToDestroy = new List<GameObject>();
        foreach (GameObject traffic in SpawnedTraffic)
        {
            if (traffic.transform.position.z + TrafficDespawnDistance < carDistance)
            {
                //Despawn Traffic

                trafficToDestroy.Add(traffic);
            }
        }

        // Second pass for the same reason as the track part removal.
        foreach (GameObject traffic in trafficToDestroy)
        {
            Destroy(traffic);
            SpawnedTraffic.Remove(traffic);
        }
    }

    private void OnDrawGizmos()
    {
        for (int i = 0; i < LaneNumber; i++)
        {
            // Shows each lane's width as an editor box at the car spawn distance.
            Gizmos.DrawCube(new Vector3(GetLanePosition(i), 0, CarSpawnDistance), new Vector3(LaneWidth, 1, 1));
        }
    }

    public float GetLanePosition(int i)
    {
        // Lanes plus the lines between them, with no outer lines. For example, 3 lanes of width 3
        // with 0.2 lines give 3*3.2-0.2 = 9.4.
        float totalWidth = LaneNumber * (LaneWidth + LaneLineWidth) - LaneLineWidth;
        float start = -totalWidth / 2.0f;


        // Centred on x = 0. Continuing the example, start is -4.7, so lanes 0, 1 and 2 sit at x =
        // -3.2, 0 and 3.2.
        return start + i * (LaneWidth + LaneLineWidth) + (LaneWidth / 2.0f);
    }

    public int GetCarLane(Car car)
    {
        int lane = 0;
        for (int i = 0; i < LaneNumber; i++)
        {
            // Picks the nearest lane centre. Because the comparison is strict, a tie keeps the
            // lower lane index.
            if (Mathf.Abs(car.transform.position.x - GetLanePosition(i)) < Mathf.Abs(car.transform.position.x - GetLanePosition(lane)))
            {
                lane = i;
            }
        }

        return lane;
    }

    private void SpawnTraffic(float distance)
    {
        //Get number of traffic cars to spawn
        int number = 1;
        float chance = Mathf.Lerp(StartingTrafficCarSpawnChance, EndingTrafficCarSpawnChance, Mathf.Clamp01(Time.timeSinceLevelLoad / MaxDifficultyTime));

        // Each extra car is added with probability chance, up to MaximumTrafficCarsToSpawn. With
        // chance 0.5, one car is spawned half the time, two a quarter of the time, and so on.
        while (number < MaximumTrafficCarsToSpawn && Random.value < chance)
        {
            number++;
        }
        List<int> availableLanes = new List<int>();
        for (int i = 0; i < LaneNumber; i++)
        {
            availableLanes.Add(i);
        }

        int[] lanes = new int[number];
        for (int i = 0; i < number; i++)
        {
            int lane = availableLanes[Random.Range(0, availableLanes.Count)];
            // Removing the picked lane keeps a group from using the same lane twice.
            availableLanes.Remove(lane);

            lanes[i] = lane;
        }

        for (int i = 0; i < number; i++)
        {
            float X = GetLanePosition(lanes[i]);
            GameObject p = TrafficCarPrefabs[Random.Range(0, TrafficCarPrefabs.Length)];
            bool spawnPosOpen = true;
            foreach (GameObject go in SpawnedTraffic)
            {
                // Another car counts as being in this lane when its x lies within half a lane
                // width of the lane centre.
                if (Mathf.Abs(go.transform.position.x - X) < LaneWidth / 2.0f)
                {
                    // Three times the deviation covers the ±deviation jitter of both the old car
                    // and the new one, so a skipped car is one that could overlap. When this
                    // happens, that lane gets no car this time rather than being moved.
                    if (Mathf.Abs(go.transform.position.z - distance) < TrafficSpawnDistanceDeviation * 3f)
                    {
                        spawnPosOpen = false;
                        break;
                    }
                }
            }

            if (spawnPosOpen)
            {
                // The actual z is jittered by up to ±TrafficSpawnDistanceDeviation, so a group
                // does not form a straight row.
                GameObject newCar = Instantiate(p, new Vector3(X, 0, distance + Random.Range(-TrafficSpawnDistanceDeviation, TrafficSpawnDistanceDeviation)), Quaternion.identity);
                newCar.name = p.name;
                newCar.transform.parent = TrafficParent.transform;
                SpawnedTraffic.Add(newCar);

                Car c = newCar.GetComponent<Car>();
                c.Control = CarControlType.Traffic;

                // The lower-indexed half of the lanes drives the other way. With 4 lanes that is
                // lanes 0 and 1. With 3 lanes it is also lanes 0 and 1, since 1 < 1.5.
                if (GameInfo.Instance != null && GameInfo.Instance.GameType == GameType.TwoWay && lanes[i] < LaneNumber / 2.0f)
                {
                    //Reverse direction on the other side
                    c.ReverseDirection = true;
                }
            }
        }
    }
}
