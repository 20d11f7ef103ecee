/*
 * Applies pickups that touch this object's trigger to the GameManager's bloodLevel: +1000 for a
 * health pack, +500 for a mini pack, −3000 for a burger bomb. Each pickup is then untagged or
 * deactivated so it counts only once.
 */
using UnityEngine;

public class HealsAndBombs : MonoBehaviour
{ 
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "HealthPack")
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().bloodLevel += 1000;
            // Blackening and untagging the pack leaves it visible but inert.
            other.GetComponent<Renderer>().material.color = Color.black;
            other.tag = "Untagged";
        }

        else if (other.tag == "HealthMini")
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().bloodLevel += 500;
            other.gameObject.SetActive(false);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "BurgerBomb")
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().bloodLevel -= 3000f;
            other.tag = "Untagged";
        }
    }
}
