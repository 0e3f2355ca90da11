/*
 * Flies a bomb along a randomized curved path and, on landing, knocks back nearby living NPCs
 * before returning itself to the pool. SetEndPoint must be called first: it fixes the path and
 * starts the flight that Update advances.
 */
using Code_Common;
using System.Collections.Generic;
using UnityEngine;

public class PlayerItemBomb : MonoBehaviour {

    #region Inspector

    //爆炸距离
    public float bombDistance = 2;

    //初速度大小
    public float farDistanceMin = 95;
    public float farDistanceMax = 105;

    //高度
    public float hightDistanceMin = 2;
    public float hightDistanceMax = 5;

    //左右偏移
    public float rightDistanceMin = -6;
    public float rightDistanceMax = 6;

    public float timeTotal = 2;

	#endregion

    private Vector3 startVec;
    private Vector3 centerVec;
    private Vector3 endVec;

    private float timeCurr;

    private bool isMove = false;

    #region Code_ObjLife

    public void SetEndPoint()
    {
        startVec = transform.position;
        // The end point lies 95 to 105 units ahead. The control point sits 30 to 70 percent along
        // that line, raised 2 to 5 and shifted -6 to 6 sideways.
        endVec = transform.position + transform.forward * Random.Range(farDistanceMin, farDistanceMax);
        centerVec = Vector3.Lerp(startVec, endVec, Random.Range(0.3f, 0.7f)) 
            + transform.up * Random.Range(hightDistanceMin, hightDistanceMax)
            + transform.right * Random.Range(rightDistanceMin, rightDistanceMax);
        isMove = true;
        timeCurr = 0;
    }

    #endregion

    #region Code_Event_Action

    public void OnHitPlayer(Avatar avatar)
    {
        // The impulse pushes away from the bomb at 15, plus 5 up and 5 along the victim's own
        // forward, with a spin of 20 around up.
        avatar.flags.ragdollImpactForce = (avatar.trans.position - transform.position).normalized * 15f
			+ Vector3.up * 5f + avatar.trans.forward * 5f;
        avatar.flags.ragdollImpactAngularVelocity = Vector3.up * 20f;
    }

    #endregion

    #region Code_UnityAction

    void Update()
    {
        if(isMove)
        {
            timeCurr += Time.deltaTime;
            // Clamped so the final frame lands exactly on 1, which the end check below relies on.
            float timeWeight = Mathf.Min(timeCurr / timeTotal, 1);
            // Nested lerps give a quadratic Bezier curve: at weight 0.5 the point is 0.25 start
            // plus 0.5 control plus 0.25 end.
            Vector3 bombPosition = Vector3.Lerp(Vector3.Lerp(startVec, centerVec, timeWeight),
                Vector3.Lerp(centerVec, endVec, timeWeight), timeWeight);
            transform.position = bombPosition;

            if (timeWeight == 1)
            {
                isMove = false;
                List<NpcAvatar> npcList = NpcManager.Instance.activeNpcs;
                for (int i = 0; i < npcList.Count; i++)
                {
                    NpcAvatar npc = npcList[i];
                    if(npc.Alive)
                    {
                        if(Vector3.Distance(npc.transform.position, bombPosition) < bombDistance)
                        {
                            OnHitPlayer(npc);
                        }
                    }
                }

                PlayerBombPool.Instance.ReturnBomb(this);
            }
        }
    }

    #endregion
}
