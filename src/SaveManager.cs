using System.IO;
using System.Text;
using UnityEngine;
using System;

/*
 *  SaveManager è un sistema di salvataggio dati che funziona ed è pensato per Unity.
 *  Tramite le varie funzioni statiche, si possono salvare, caricare, cancellare e check di esistenza dati
 *  su file locali, gestendone anche la criptazione
 *  
 *  La criptazione sia del nome dei file che del loro contenuto permette di ostacolare significativamente
 *  la visibilità e manomissione dei propri salvataggi
 *  
 *  ---
 *  
 *  Caratteristiche:
 *      - Salvataggi dati su file locali
 *      - Criptazione nome e contenuto
 *      - Possibilità di decidere la posizione dei file di salvataggio (prefisso percorso)
 *      - Cancellazione file di salvataggio
 *      - Check di esistenza di salvataggi
 *      - Assegnazione estensione personalizzata file di salvataggio
 *      - Inizializzazione automatica sistema di salvataggio
 */
static public class SaveManager
{
    //-- Dati statici controllabili dall'inspector
    static public string cartellaSalvataggio = "Salvataggi";
    static public string estensione = ".bin";
    static private string percorso;

    static bool inizializzato = false;

    /// <summary>
    /// Inizializza il sistema di salvataggi con determinati parametri
    /// </summary>
    /// <param name="percorsoSalvataggio">Percorso dove verrà memorizzata la cartella di salvataggio</param>
    /// <param name="percorsoManuale">Percorso usato se percorsoSalvataggio è Manuale</param>
    static public void Inizializza(TipoPercorsoSalvataggio percorsoSalvataggio = TipoPercorsoSalvataggio.Automatico, string percorsoManuale = "")
    {
        //-- Se già inizializzato, termina
        if (inizializzato == true)
            return;

        inizializzato = true;

        //-- Imposta il percorso
        switch (percorsoSalvataggio)
        {
            case TipoPercorsoSalvataggio.Automatico:
#if UNITY_EDITOR
                percorso = "" + cartellaSalvataggio + "\\";
#else
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                percorso = Application.dataPath + "/" + cartellaSalvataggio + "/";
                break;

            case RuntimePlatform.Android:
                percorso = Application.persistentDataPath + "/" + cartellaSalvataggio + "/";
                break;
        }
#endif

                break;

            case TipoPercorsoSalvataggio.Manuale:
                percorso = percorsoManuale;
                break;
        }
    }

    static public string PrendiPercorsoSalvataggio()
    {
        return percorso;
    }

    /// <summary>
    /// Effettua l'operazione di salvataggio
    /// </summary>
    /// <typeparam name="T">Tipo di dato da salvare</typeparam>
    /// <param name="chiave">Nome del file di salvataggio</param>
    /// <param name="valore">Valore da salvare</param>
    /// <param name="valoreCriptato">Se true, cripta il contenuto del file di salvataggio</param>
    /// <param name="nomeFileCriptato">Se true, cripta il nome del file di salvataggio</param>
    /// <returns></returns>
    static public string Salva<T>(string chiave, T valore, bool valoreCriptato = true, bool nomeFileCriptato = false)
    {
        //-- Se il sistema di salvataggio non è ancora inizializzato, lo inizializzo automaticamente
        if (inizializzato == false)
            Inizializza();

        //-- Prende il path del salvataggio
        string path = GetDataPath();

        //-- Inizializza della stringa dove verranno memorizzati i dati da salvare
        string contenutoFile = "";

        //-- Se il valore è di tipo stringa, memorizzo il valore direttamente nella stringa
        //-- Se il tipo è un qualunque altro tipo, converto il valore in JSON
        contenutoFile = typeof(T) == typeof(string) ? valore.ToString() : JsonUtility.ToJson(valore);


        //-- Se valoreCriptato è true, critto il contenuto del file con Base64
        if (valoreCriptato == true)
            contenutoFile = Base64.Encode(contenutoFile);


        //-- Se nomeFileCriptato è true, critto il nome del file di salvataggio
        if (nomeFileCriptato == true)
        {
            string temp = Base64.Encode(chiave);
            string nomeFile = UrlEncoding.Encode(temp);

            File.WriteAllText(path + nomeFile + estensione, contenutoFile);
        }
        else
        {
            File.WriteAllText(path + chiave + estensione, contenutoFile);
        }

        return contenutoFile;
    }

    /// <summary>
    /// Effettua l'operazione di caricamento
    /// </summary>
    /// <typeparam name="T">Tipo di dato caricato</typeparam>
    /// <param name="chiave">Nome del file di salvataggio</param>
    /// <param name="valoreCriptato">Se true, decritta il contenuto del file di salvataggio</param>
    /// <param name="nomeFileCriptato">Se true, decritta il nome del file di salvataggio</param>
    /// <returns></returns>
    static public T Carica<T>(string chiave, bool valoreCriptato = true, bool nomeFileCriptato = false)
    {
        //-- Se il sistema di salvataggio non è ancora inizializzato, lo inizializzo automaticamente
        if (inizializzato == false)
            Inizializza();

        //-- Prende il path del salvataggio
        string path = GetDataPath();

        //-- Inizializza della stringa dove verranno memorizzati i dati da salvare
        string contenutoFile = "";

        //-- Nome del file effettivamente presente su disco
        string nomeFileSalvataggio = nomeFileCriptato == true ? UrlEncoding.Encode(Base64.Encode(chiave)) : chiave;

        //-- Leggo il contenuto del file di salvataggio e lo memorizzo nella stringa contenutoFile
        if (File.Exists(path + nomeFileSalvataggio + estensione) == true)
        {
            //-- Se nomeFileCriptato è true, decritto il nome del file di salvataggio
            if (nomeFileCriptato == true)
            {
                string temp = Base64.Encode(chiave);
                string nomeFile = UrlEncoding.Encode(temp);

                contenutoFile = File.ReadAllText(path + nomeFile + estensione, Encoding.UTF8);
            }
            else
            {
                contenutoFile = File.ReadAllText(path + chiave + estensione, Encoding.UTF8);
            }
        }
        //-- Se il salvataggio non esiste, pone il risultato a null.
        else
        {
            return default(T);
        }

        //-- Se valoreCriptato è true, decritto il contenuto del file con Base64
        if (valoreCriptato == true)
                contenutoFile = Base64.Decode(contenutoFile);

        //-- Definisco la variabile risultato che conterrà il valore caricato
        T risultato;

        //-- Se è stata richiesta una stringa, carico direttamente la stringa
        if (typeof(T) == typeof(string))
        {
            risultato = (T)Convert.ChangeType(contenutoFile, typeof(T));
        }
        else
        {
            risultato = JsonUtility.FromJson<T>(contenutoFile);
        }

        return risultato;
    }

    /// <summary>
    /// Controlla se una determinato salvataggio esiste all'interno della cartella del salvataggio
    /// </summary>
    /// <param name="chiave">Chiave associata al file di salvataggio.</param>
    /// <param name="criptato">Il nome del file di salvataggio è criptato?</param>
    /// <returns>Se il Salvataggio esiste</returns>
    static public bool Esiste(string chiave, bool criptato = false)
    {
        //-- Se il sistema di salvataggio non è ancora inizializzato, lo inizializzo automaticamente
        if (inizializzato == false)
            Inizializza();

        switch (criptato)
        {
            case true:
                string temp = Base64.Encode(chiave);
                string nomeFile = UrlEncoding.Encode(temp);

                if (File.Exists(percorso + nomeFile + estensione) == true)
                    return true;
                break;

            case false:
                if (File.Exists(percorso + chiave + estensione) == true)
                    return true;
                break;
        }

        return false;
    }
    
    /// <summary>
    /// Cancella un salvataggio. Se il file di salvataggio non esiste, non effettua nessuna operazione
    /// </summary>
    /// <param name="chiave">Chiave per identificare il file di salvataggio da cancellare.</param>
    /// <param name="nomeFileCriptato">Se il nome del file di salvataggio è criptato</param>
    /// <returns></returns>
    static public bool Cancella(string chiave, bool nomeFileCriptato = false)
    {
        //-- Se il sistema di salvataggio non è ancora inizializzato, lo inizializzo automaticamente
        if (inizializzato == false)
            Inizializza();

        //-- Prende il path del salvataggio
        string path = GetDataPath();

        //-- Nome del file effettivamente presente su disco, criptato come in Esiste
        string nomeFile = nomeFileCriptato == true ? UrlEncoding.Encode(Base64.Encode(chiave)) : chiave;

        //-- Se il file di salvataggio non esiste, ritorna false
        if (File.Exists(path + nomeFile + estensione) == false)
            return false;

        //-- Cancello il file
        File.Delete(path + nomeFile + estensione);
        return true;
    }

    static public void CancellaTutto()
    {
        //-- Se il sistema di salvataggio non è ancora inizializzato, lo inizializzo automaticamente
        if (inizializzato == false)
            Inizializza();

        DirectoryInfo cartella = new DirectoryInfo(GetDataPath());

        foreach (FileInfo file in cartella.GetFiles())
            file.Delete();
    }

    static public string GetDataPath()
    {
        //-- Se non esiste la cartella dove verranno memorizzati i dati, viene creata
        if (Directory.Exists(percorso) == false)
            Directory.CreateDirectory(percorso);

        //-- Ritorna il nome della cartella dove verranno memorizzati i dati
        return percorso;
    }

}
