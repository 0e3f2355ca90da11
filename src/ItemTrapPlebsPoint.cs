/*
 * A spawn trigger. On the player's touch it asks PlebsManager to show a civilian at this item's
 * transform with the scene-set attribute index, then returns itself to the pool.
 */
using UnityEngine;

public class ItemTrapPlebsPoint : BaseItem
{
    //对应不同的平民
    [HowinInspectorLabel("对应的平民ID")] public string plebsIds;

    [DataSerializable]
    private string gamePlebsId = "";              //游戏中指定的Id
    [DataSerializable]
    private int attributeSceneInd = 0;              //拥有属性

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);
        dataSerializer.Serialize("gamePlebsId", ref gamePlebsId);
        dataSerializer.Serialize("attributeSceneInd", ref attributeSceneInd);
    }

    protected override void OnHitByAvatar(Avatar avatar, Collider collider)
    {
        if (avatar.IsPlayer)
        {
            // A non-empty id from scene data takes precedence over the inspector's plebsIds. The
            // empty default falls back to plebsIds.
            if (gamePlebsId.Length > 0)
            {
                PlebsManager.instance.Show(trans, gamePlebsId, false, attributeSceneInd);
            }
            else
            {
                PlebsManager.instance.Show(trans, plebsIds, false, attributeSceneInd);
            }
            ReturnToPool();
        }
    }
}
