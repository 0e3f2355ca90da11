/*
 * A placed item that only carries a serialized tutorial collider id, exposed read-only, which
 * LoadDefaultParameters resets to an empty string.
 */
using UnityEngine;

public class TutorialCollider : BaseItem {

    [DataSerializable]
    private string tutorialColliderId;
    public string TutorialColliderId
    {
        get { return tutorialColliderId; }
    }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);

        dataSerializer.Serialize("tutorialColliderId", ref tutorialColliderId);
    }

    public override void LoadDefaultParameters()
    {
        base.LoadDefaultParameters();
        tutorialColliderId = "";
    }
}
