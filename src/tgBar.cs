/*
 * Image-fill bar: current is clamped to the range 0 to max and shown as fillAmount, and Set and
 * Add refresh the bar at once. For example, current 25 of max 100 fills a quarter.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgBar : MonoBehaviour
{
    public int current = 100;
    public int max = 100;
    private Image img;

    void Awake()
    {
        img = GetComponent<Image>();
    }

    public void Upd()
    {
        if (current > max)
        {
            current = max;
        }
        else if (current < 0)
        {
            current = 0;
        }
        img.fillAmount = (float)current / max;
    }

    public void Set(int x)
    {
        current = x;
        Upd();
    }

    public void Add(int x)
    {
        current += x;
        Upd();
    }
}
