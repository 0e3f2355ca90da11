/*
 * Holds public references to a player model's board, shadow, body, weapon mount and scarf parts,
 * plus a name subtext; it has no behavior of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDummy : MonoBehaviour
{

    public GameObject snowboard;
    public GameObject shadow;
    public GameObject body;
    public Transform weaponParent;
    public GameObject scarf;
    public Transform shadowFromPoint;

    [HideInInspector]
    public List<GameObject> scarfConflicted;

    public string playerNameSubtext;
}
