/*
 * Each frame checks whether any object in menu is active, using its own activeSelf flag. Normally
 * it shows btn1 and btn2 while any menu is open and hides them otherwise. With invert set, it
 * instead makes img ignore raycasts while a menu is open and catch them when none is. Each change
 * is applied only when the current state differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgShowHide : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;
    public Image img;

    public bool invert = false;

    bool anyMenuActive;

    void Update()
    {
        if (!invert)
        {
            anyMenuActive = false;
            foreach (GameObject l in menu)
            {
                if (l.activeSelf)
                {
                    anyMenuActive = true;
                }
            }
            if (anyMenuActive == true)
            {
                if (btn1.activeSelf == false)
                {
                    btn1.SetActive(true);
                }
                if (btn2.activeSelf == false)
                {
                    btn2.SetActive(true);
                }
            }
            else
            {
                if (btn1.activeSelf == true)
                {
                    btn1.SetActive(false);
                }
                if (btn2.activeSelf == true)
                {
                    btn2.SetActive(false);
                }
            }
        }
        else
        {
            anyMenuActive = false;
            foreach (GameObject l in menu)
            {
                if (l.activeSelf)
                {
                    anyMenuActive = true;
                }
            }
            // With a menu open, the image stops intercepting pointer events.
            if (anyMenuActive == true)
            {
                if (img.raycastTarget == true)
                {
                    img.raycastTarget = false;
                }
            }
            else
            {
                if (img.raycastTarget == false)
                {
                    img.raycastTarget = true;
                }
            }
        }
    }
}
