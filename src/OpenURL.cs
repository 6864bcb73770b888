/*
 * Passes websiteAddress to Application.OpenURL whenever OpenURLOnClick is invoked.
 */
using UnityEngine;

//打开网址
public class OpenURL : MonoBehaviour
{
    public string websiteAddress;

    public void OpenURLOnClick()
    {
        Application.OpenURL(websiteAddress);
    }
}
