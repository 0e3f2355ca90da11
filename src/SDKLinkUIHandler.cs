/*
 * Sets UILocalData.login360 and, when a MenuView exists, calls its Hide360Login.
 */
using UnityEngine;

public class SDKLinkUIHandler : MonoBehaviour
{
    public void LoginQHSuccess()
    {
        UILocalData.login360 = true;
        if (MenuView.instance == null)
            return;
        MenuView.instance.Hide360Login();
    }
}
