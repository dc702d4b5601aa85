/*
 * A single cookie made of pieces. It initializes, resets and hides those pieces, and it reports
 * completion by counting how many PezzoDalgona.PezzoRotto calls return true.
 */
using UnityEngine;

namespace Dalgona
{
    public class BiscottoDalgona : MonoBehaviour
    {
        public StatoDalgona stato;

        public PezzoDalgona[] listaPezziDalgona;

        [ReadOnly]
        public bool isInizializzato;

        /// <summary>
        /// Every piece gets the controller before the object is activated and marked as
        /// initialized.
        /// </summary>
        public void Inizializza(ControllerDalgona controller)
        {
            foreach (PezzoDalgona pezzo in listaPezziDalgona) pezzo.Inizializza(controller);

            gameObject.SetActive(true);
            isInizializzato = true;
        }

        public void RimettiAPosto()
        {
            foreach (PezzoDalgona pezzo in listaPezziDalgona) pezzo.RimettiAPosto();
        }

        public void Disattiva()
        {
            gameObject.SetActive(false);
        }

        public StatoDalgona Controlla()
        {
            int numeroPezziRotti = 0;

            // Counting stops at the fifth broken piece, which returns Completato; one to four
            // broken pieces return Incompleto, and no broken pieces leave stato at its previous
            // value.
            for (int i = 0; i < listaPezziDalgona.Length; i++)
            {
                if (listaPezziDalgona[i].PezzoRotto())
                {
                    numeroPezziRotti++;
                    if (numeroPezziRotti >= 5)
                    {
                        stato = StatoDalgona.Completato;
                        break;
                    }
                    else stato = StatoDalgona.Incompleto;
                }
            }

            return stato;
        }
    }
}
