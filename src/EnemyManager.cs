/*
 * Spends a growing budget on enemy spawns. MaxAP rises by APspeed per second, and currentAP totals
 * the cost of what has spawned. When more than one point is free, a timer allows a spawn attempt
 * every spaceTime seconds. Scores of 1200 and then 2000 each raise the rate and shorten the
 * interval once, in that order.
 */
using UnityEngine;


public class EnemyManager : MonoBehaviour
{
    public float startAP;//初始AP值
    public float APspeed;//AP值上升速度
    public GameObject[] prefabs;
    public float spaceTime;//生成时间间隔
    public float currentAP;//消耗后AP值
    public Score score;//用于实现后期难度增加
    public int bossNum;//boss数量，每场一个
    public float MaxAP;//可消耗的AP值
    private float totalTime;
    /// <summary>
    /// Cost per prefab index; indexes 4, 5 and 6 cost 5 each.
    /// </summary>
    private int[] EnemyAP = { 1, 2, 2, 1, 5,5,5,4,3 };
    private int enemyNo;
    Quaternion rot = new Quaternion(0, 0, 0, 0);
    private int level;//为难度+1

    void Start()
    {
        Random.InitState(Random.Range(10, 100));
        MaxAP = startAP;
    }


    void FixedUpdate()
    {
        if(level==0&&score.score_final>=1200)
        {
            APspeed = 0.2f;
            spaceTime = 0.2f;
            level = 1;
        }
        if (level == 1 && score.score_final >= 2000)
        {
            APspeed = 0.25f;
            spaceTime = 0.15f;
            level = 2;
        }
        MaxAP += APspeed * Time.deltaTime;//增加AP值
        if (MaxAP - currentAP > 1)
        {
            totalTime += Time.deltaTime;//tap计时
            if (totalTime >= spaceTime)//生成
            {
                totalTime = 0;
                // Up to two draws per tick. The first spawn that fits adds its cost and breaks out
                // of the loop, so each tick spawns at most one enemy.
                for (int i = 0;i<2;i++)//随机转动生成两次
                {
                    // The cast truncates, so a draw of 8.5 gives 8; every index from 0 to 8 can
                    // appear, with 8 rarer because its range is only 0.9 wide.
                    enemyNo = (int)Random.Range(0f, 8.9f);
                    // Example: with currentAP 10 and MaxAP 12.5, index 4 (cost 5) is rejected, but
                    // index 0 (cost 1) fits.
                    if (currentAP + EnemyAP[enemyNo] <=MaxAP)//加上转动后的AP值不大于可消耗AP值
                    {
                        // Prefab 3 is placed at a fixed low height and prefabs 5 to 8 at fixed
                        // points; the rest get random spots just right of the screen.
                        switch (enemyNo)
                        {
                            case 3://障碍物
                                Instantiate(prefabs[3], new Vector3(Random.Range(9.8f, 15f), -3.25f, -1), rot);
                                break;
                            case 5://boss
                                Instantiate(prefabs[5], new Vector3(13.3f, 0, -1), rot);
                                break;
                            case 6://boss
                                Instantiate(prefabs[6], new Vector3(13.3f, 0, -1), rot);
                                break;
                            case 7://boss
                                Instantiate(prefabs[7], new Vector3(13.3f, 0, -1), rot);
                                break;
                            case 8:
                                Instantiate(prefabs[8], new Vector3(9.43f, -0.2f, -1), rot);
                                break;
                            default:
                                // Index 4 needs a score of 800 and no earlier one in this scene;
                                // otherwise continue moves to the next draw without charging its
                                // cost.
                                if(enemyNo!=4)
                                {
                                    Instantiate(prefabs[enemyNo], new Vector3(Random.Range(9.8f, 15f), Random.Range(-2.8f, 4f), -1), rot);
                                }
                                else if(score.score_final >= 800&&bossNum<1)
                                {
                                    Instantiate(prefabs[enemyNo], new Vector3(Random.Range(9.8f, 15f), Random.Range(-2.8f, 4f), -1), rot);
                                    bossNum += 1;
                                }
                                else
                                {
                                    continue;//boss未生成，不消耗AP
                                }
                                break;
                        }
                        currentAP = currentAP + EnemyAP[enemyNo];//相加
                        break;//随机转动一次两次都生成则难度上升可能太大导致打死很快
                    }
                }
            }
        }
        
    }
}
