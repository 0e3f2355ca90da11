/*
 * Reward display spawned by CoinClickView. It always shows one randomly chosen coin and shows each
 * other coin with a chance raised by the chest tap count. It then starts the move tweens of the
 * active coins and, after moveTime, their scale tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinRewardItem : MonoBehaviour {
    public List<GameObject> coins;//奖励完成的金币池
    public float moveTime;//滚动动画持续时间
    public int proablity;
	void OnEnable () {
        // The field is increased in place, so enabling the same instance again adds the count
        // again. Example: 20 plus 15 taps gives each extra coin a 35 percent chance.
        proablity += BackBomUIInterface.instance.ClickCount;//计算点击宝箱的次数
        //随机到某一金币为true，即最后所得到的奖励
        int index = Random.Range(0, coins.Count);
        for (int i = 0; i < coins.Count;i++)
        {
            if(i==index)
            {
                coins[i].SetActive(true);
            }
            else
            coins[i].SetActive(Random.Range(0, 100) < proablity);
            //根据点击次数显示出现情况
        }
        ShowAni();
	}
    /// <summary>
    /// 飞溅出的金币滚动之后的动画
    /// </summary>
    public void ShowAni()
    {
        for (int i = 0; i < coins.Count;i++ )
        {
            if(!coins[i].activeSelf)
                continue;
            // Each active coin needs a TweenPosition here and a TweenScale for ContinueAni.
            coins[i].GetComponent<TweenPosition>().enabled = true;//基础的移动动画
        }
        //移动动画之后的动画
        StartCoroutine("ContinueAni");
    }
    IEnumerator ContinueAni()
    {
        yield return new WaitForSeconds(moveTime);//开始移动动画之后的时间
        for (int i = 0; i < coins.Count;i++ )
        {
            if(!coins[i].activeSelf)
                continue;
            coins[i].GetComponent<TweenScale>().enabled = true;//随机出现的显示动画
        }
    }
}
