/*
 * Spins rotator about its Z axis by speed degrees each rendered frame.
 */
using UnityEngine;

public class gSwipe : MonoBehaviour
{
    public Transform rotator;
    public float speed;

    void Update()
    {
        rotator.Rotate(0, 0, speed);
    }
}
