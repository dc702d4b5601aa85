/*
 * When a collider tagged "loto" enters this trigger, its TagliaErba is told to cut at this
 * object's position.
 */
using UnityEngine;

public class Cesoie : MonoBehaviour
{
    [SerializeField]
    public TagliaErba scriptTagliaErba;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "loto")
        {
            scriptTagliaErba = other.GetComponent<TagliaErba>();


            scriptTagliaErba.TaglioErba(transform.position);
        }
    }


}
