/*
 * Burst of coins flying outward from the parent's origin. On enable, each coin is shown with a
 * proablity percent chance. Each frame the active coins move along their local position direction
 * at Speed, which grows by acc per second, until liveTime has passed and the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickCoinPrefab : MonoBehaviour {
    public List<GameObject> coins;//所有金币
    float bornTime;
    public float liveTime;//持续时间
    public float Speed;//飞溅速度
    public float acc;//加速度
    public int proablity;

	void OnEnable () {
        count = coins.Count;
        bornTime = Time.time;//记录生成时间
        for(int i=0;i<count;i++){
            // Example: with proablity 30 a coin shows when Random.Range returns 0 to 29, about 30
            // percent. 0 hides every coin; 100 or more shows all of them.
            coins[i].SetActive(Random.Range(0, 100) < proablity);//随机出现金币
        }
	}
	int count;
	// Update is called once per frame
	void Update () {
        if(Time.time-bornTime>liveTime){
            Destroy(gameObject);//失活
        }
        for (int i = 0; i < count;i++ )
        {
            if(!coins[i].activeSelf)
                continue;
            // A coin sitting exactly at the local origin normalizes to a zero vector and does not
            // move.
            Vector3 dir = Vector3.Normalize(coins[i].transform.localPosition);
            coins[i].transform.localPosition += dir*Time.deltaTime*Speed;
        }
        Speed += acc * Time.deltaTime;
	}
}
