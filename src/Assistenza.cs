/*
 * Opens a contact window under the overlay canvas and hands it the address, subject and message
 * set in the inspector for an email.
 */
using UnityEngine;

public class Assistenza : MonoBehaviour {
    [System.Serializable]
    public class ParametriMail {
        public string mail;
        public string oggetto;
        public string messaggio;
    }
    [Tooltip("Variabili utilizzate per l'invio di una mail")]
    public ParametriMail parametriMail;
    
    public void Contatta() {
        Contattaci ctt = Instantiate(Main.I.contattaci, Main.I.ui.canvasOverlay.transform);
        ctt.InviaEmail(parametriMail.mail, parametriMail.oggetto, parametriMail.messaggio);
    }
}
