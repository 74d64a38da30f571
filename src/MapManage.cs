/*
 * Keeps a chain of three ground segments scrolling. Start places three segments at fixed x
 * positions, picking prefabs by comparing Random.value against probability, and remembers the last
 * one. Whenever MapNum drops below three, which MapDestory causes, FixedUpdate adds one segment
 * after the last. The prefab for that segment depends on the index of the previous one, so
 * segments follow fixed transitions.
 */
using UnityEngine;

public class MapManage : MonoBehaviour {

    public int MapNum;
    public float probability;
    /// <summary>
    /// Prefab index of LastMap; it selects the transition used for the next spawn.
    /// </summary>
    private int lastMapNo;
    private GameObject LastMap;
    public GameObject[] MapPrefabs;
    /// <summary>
    /// Subtracted from the marker x, so each new segment starts 0.6 left of the previous segment's
    /// "position" child by default.
    /// </summary>
    public float wucha = 0.6f;
    Quaternion rota = new Quaternion(0,0,0,0);
    // Use this for initialization
    void Start () {
        // Reseeds with a value from 10 to 99 drawn from the generator's current state.
        Random.InitState(Random.Range(10, 100));
        Instantiate(MapPrefabs[0], new Vector2(-9f, -5.1f), rota);
        // The first segment is always prefab 0. The second is prefab 0 with chance probability,
        // otherwise prefab 1. The third follows the second: 0 then 0 or 1, or 1 then 1 or 2. With
        // probability 0.7, the chain 0, 0, 0 has a chance of 0.49.
        if (Random.value < probability){
            Instantiate(MapPrefabs[0], new Vector2(8.57f, -5.1f), rota);
            if (Random.value < probability)
            {
                LastMap = Instantiate(MapPrefabs[0], new Vector2(26.15f, -5.1f), rota);
                lastMapNo = 0;
            }
            else
            {
                LastMap = Instantiate(MapPrefabs[1], new Vector2(26.15f, -5.1f), rota);
                lastMapNo = 1;
            }
        }
        else {
            Instantiate(MapPrefabs[1], new Vector2(8.57f, -5.1f), rota);
            if(Random.value < probability){
                LastMap = Instantiate(MapPrefabs[1], new Vector2(26.15f, -5.1f), rota);
                lastMapNo = 1;
            }
            else
            {
                LastMap = Instantiate(MapPrefabs[2], new Vector2(26.15f, -5.1f), rota);
                lastMapNo = 2;
            }
        }
        MapNum = 3;
    }
	
	void FixedUpdate () {
	    // Transitions are 0 to 0 (chance probability) or 1, 1 to 2, 2 to 2 (chance probability) or
	    // 3, and 3 to 0. Each spawn raises MapNum, so at most one segment is added per step.
	    if(MapNum < 3)
        {
            switch (lastMapNo)
            {
                case 0:
                    if (Random.value < probability)
                    {
                        // The new segment's x is the previous segment's child named "position"
                        // minus wucha, at a fixed y of -5.1; Find returns null if a prefab lacks
                        // that child.
                        LastMap = Instantiate(MapPrefabs[0], new Vector2(LastMap.transform.Find("position").position.x-wucha, -5.1f), rota);
                        lastMapNo = 0;
                        MapNum++;
                    }
                    else
                    {
                        LastMap = Instantiate(MapPrefabs[1], new Vector2(LastMap.transform.Find("position").position.x - wucha, -5.1f), rota);
                        lastMapNo = 1;
                        MapNum++;
                    }
                    break;
                case 1:
                    LastMap = Instantiate(MapPrefabs[2], new Vector2(LastMap.transform.Find("position").position.x - wucha, -5.1f), rota);
                    lastMapNo = 2;
                    MapNum++;
                    break;
                case 2:
                    if (Random.value < probability)
                    {
                        LastMap = Instantiate(MapPrefabs[2], new Vector2(LastMap.transform.Find("position").position.x - wucha, -5.1f), rota);
                        lastMapNo = 2;
                        MapNum++;
                    }
                    else
                    {
                        LastMap = Instantiate(MapPrefabs[3], new Vector2(LastMap.transform.Find("position").position.x - wucha, -5.1f), rota);
                        lastMapNo = 3;
                        MapNum++;
                    }
                    break;
                case 3:
                    LastMap = Instantiate(MapPrefabs[0], new Vector2(LastMap.transform.Find("position").position.x - wucha, -5.1f), rota);
                    lastMapNo = 0;
                    MapNum++;
                    break;

            }
        }
	}
}
