/*
 * Acts on whatever enters the vacuum mouth's trigger: objects on the default layer, untagged,
 * tagged muro, or named from Porta or Inserto are ignored. Inside a room that is not new and has a
 * puzzle, an entry only triggers CheckPuzzle; otherwise the object is detached from its parent and
 * destroyed.
 */
using System;
using UnityEngine;

public class BoccaAspirapolvere : MonoBehaviour
{
    public void OnTriggerEnter(Collider collider)
    {
        GestoreStanza stanza = base.transform.GetComponentInParent<GestoreStanza>();
        if (collider.gameObject.layer == 0)
        {
            return;
        }
        if (collider.gameObject.tag.Equals("Untagged"))
        {
            return;
        }
        if (collider.gameObject.tag.Equals("muro"))
        {
            return;
        }
        if (collider.name.StartsWith("Porta"))
        {
            return;
        }
        if (collider.name.StartsWith("Inserto"))
        {
            return;
        }
        if (stanza != null && !stanza.nuovaStanza && stanza.puzzle != null)
        {
            stanza.CheckPuzzle();
            return;
        }
        // A rigidbody is made dynamic and gravity-driven just before removal.
        if (collider.GetComponent<Rigidbody>() != null)
        {
            Debug.Log("Sta prendendo un oggetto!");
            Rigidbody corpo = collider.GetComponent<Rigidbody>();
            corpo.isKinematic = false;
            corpo.useGravity = true;
        }
        Debug.Log("Object taken :" + collider.name);
        GameObject oggetto = collider.gameObject;
        collider.transform.parent = null;
        oggetto.transform.parent = null;
        // Destroy takes effect at the end of the frame.
        UnityEngine.Object.Destroy(oggetto);
    }
}
