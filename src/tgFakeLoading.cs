/*
 * Waits fakeLoadingTime seconds, then loads the MainMenu scene.
 */
using UnityEngine;

public class tgFakeLoading : MonoBehaviour
{
    public float fakeLoadingTime;
    public float timer;

    void Awake()
    {
        // timeScale is global and survives scene loads; left at 0, deltaTime would stay 0 and the
        // timer would never advance.
        Time.timeScale = 1;
        timer = 0;
    }

    void Update() { 
        timer += Time.deltaTime;
        if (timer > fakeLoadingTime)
        {
            Application.LoadLevel("MainMenu");
        }
    }
}
