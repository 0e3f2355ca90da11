/*
 * Keeps a value drifting back and forth at speed units per second. Each time it passes its current
 * target, it picks a new random target within plus or minus maxDis. The starting local position is
 * stored on Awake.
 */
using UnityEngine;

public class ScarfMove : MonoBehaviour {

    public float maxDis = 1;

    public float speed = 10;

    private Vector3 initVec;

    private float currNum = 0;

    private float targetNum = 0;

    private void Awake()
    {
        initVec = transform.localPosition;
    }

    private void Update()
    {
        if(currNum > targetNum)
        {
            currNum -= speed * Time.deltaTime;
            if(currNum < targetNum)
            {
                targetNum = Random.Range(-maxDis, maxDis);
            }
        }else
        {
            currNum += speed * Time.deltaTime;
            if (currNum > targetNum)
            {
                targetNum = Random.Range(-maxDis, maxDis);
            }
        }
    }
}
