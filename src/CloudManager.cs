/*
 * Spawns one cloud every spaceTime seconds at x = 11 and a random height from 1.6 to 3. It picks
 * prefab 0 at 40%, prefab 2 at 20% and prefab 1 at 40%, so CloudPrefabs needs at least three
 * entries.
 */
using UnityEngine;

public class CloudManager : MonoBehaviour
{
    public float spaceTime;
    public GameObject[] CloudPrefabs;
    private float totalTime;
    private float randomValue;
    private Quaternion rot = new Quaternion(0, 0, 0, 0);
    void Start()
    {
        // Reseeds with an integer drawn from 10 to 99.
        Random.InitState(Random.Range(10, 100));
    }

    
    void Update()
    {
        totalTime += Time.deltaTime;
        if (totalTime >= spaceTime)//生成
        {
            randomValue = Random.value;
            if (randomValue <= 0.4f)
            {
                Instantiate(CloudPrefabs[0], new Vector3(11, Random.Range(1.6f, 3), 0.5f), rot);
            }
            if (randomValue > 0.4f && randomValue <= 0.6f)
            {
                Instantiate(CloudPrefabs[2], new Vector3(11, Random.Range(1.6f, 3), 0.5f), rot);
            }
            if (randomValue > 0.6f)
            {
                Instantiate(CloudPrefabs[1], new Vector3(11, Random.Range(1.6f, 3), 0.5f), rot);
            }
            totalTime = 0;
        }
    }
}
