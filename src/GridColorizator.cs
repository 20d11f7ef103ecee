/*
 * Eases a mesh's material color back toward its starting color while the grid is on and the
 * renderer is enabled, and snaps it to the Transparent color otherwise; the two button methods set
 * the flag Update reads.
 */
using UnityEngine;

public class GridColorizator : MonoBehaviour
{
    [SerializeField]
    public Color Default;    
    public Color Transparent;

    bool gridIsOn = true;
    public MeshRenderer meshRenderer;
    public float speed = 0.1f;

    void Start()
    {
        // Overwrites any inspector value, so Default becomes the material's color at startup.
        Default = meshRenderer.material.color;
    }

    public void BTN_gridIsOn()
    {
        this.gridIsOn = true;
    }

    public void BTN_gridIsOff()
    {
        this.gridIsOn = false;
    }

    void Update()
    {
        if (this.gridIsOn)
        {
            if (this.meshRenderer.enabled == true)
            {

                // This is an exponential ease: with speed 0.1 and a 0.02 s frame, each frame
                // closes 0.2% of the remaining gap.
                this.meshRenderer.material.color = Color.Lerp(meshRenderer.material.color, Default, Time.deltaTime * speed);
            }
            else
            {
                this.meshRenderer.material.color = this.Transparent;
            }
        }

        else
        {
            this.meshRenderer.material.color = this.Transparent;
        }
    }
}
