/*
 * Deactivates its own object on each enable while DataController.instance.isPure is true.
 */
using UnityEngine;

public class HideOnPure : MonoBehaviour
{
    void OnEnable()
    {
        gameObject.SetActive(!DataController.instance.isPure);
    }
}
