using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Another game's service locator, reached by the snow blower it lent: its settings, the snow
/// blowers' configuration, the level's state, its character and the managers of its scene.
/// </summary>
public static class Dependencies
{
    public static Impostazioni impostazioni = new Impostazioni();
    public static ConfigSnowblowers configSnowblowers = new ConfigSnowblowers();
    public static Configurazione configurazione = new Configurazione();
    public static MainNeve main = new MainNeve();
    public static Manager manager = new Manager();
    public static Cappello hat = new Cappello();
    public static bool mostraTutorial;
    /// <summary>Set once the snow area has been drawn afresh.</summary>
    public static bool resettaAreaNeve;
    /// <summary>While off, presses on the snow blower's button are dropped.</summary>
    public static bool disegnaNeve = true;
    /// <summary>Set when the level is over.</summary>
    public static bool fine;

    public class Impostazioni
    {
        public RenderTexture RenderTextureDefault;
    }

    public class ConfigSnowblowers
    {
        /// <summary>One entry per snow layer count, and per completion threshold.</summary>
        public ConfigSnowblower[] snowblower = new ConfigSnowblower[0];
    }

    [Serializable]
    public class ConfigSnowblower
    {
        public float tempoImpiegato;
        public int percentualeArea;
        public float altezza;
        public int sogliaZolla;
        public int fiocchi;
        public float scalaMinima;
        public float scalaMassima;
        /// <summary>How far the flakes spread about the character, on x and on z.</summary>
        public Vector2 carica;
        public float alpha;
        public Texture2D[] sprite;
    }

    public class Configurazione
    {
        public string lingua = "it";
        public List<GameObject> recintiConNeve = new List<GameObject>();

        public List<GameObject> GetRecintiCheHannoLaNeve()
        {
            return recintiConNeve;
        }
    }

    public class MainNeve
    {
        public Box areaNeve = new Box();
    }

    public class Manager
    {
        public GameNeve gameNeve = new GameNeve();
        public CamerasManager camerasManager = new CamerasManager();
        public Cartelle cartelle = new Cartelle();
        public Lingue lingue = new Lingue();
        public InputManager inputManager = new InputManager();
    }

    public class GameNeve
    {
        public ControllerSnowBlower SnowBlower;
    }

    public class CamerasManager
    {
        public CameraNeve cameraNeve = new CameraNeve();
        public Camera sceneCamera;
    }

    public class CameraNeve
    {
        public GameObject telecamera;

        public void Visibilita(bool visibile)
        {
            telecamera.SetActive(visibile);
        }
    }

    public class Cartelle
    {
        public List<GruppoCartelli> gruppi = new List<GruppoCartelli>();
    }

    public class GruppoCartelli
    {
        public GameObject root;
    }

    public class Lingue
    {
        /// <summary>Texts by id, then by language.</summary>
        public Dictionary<string, Dictionary<string, string>> databaseOggetti = new Dictionary<string, Dictionary<string, string>>();
    }

    /// <summary>The character of the snow level, about whose place (x, z) the flakes fall.</summary>
    public class Cappello
    {
        public float x;
        public float z;
        public Rigidbody rigidbody;
        public Animator anim;
        public CameraCappello cam = new CameraCappello();
        public Transform[] camShow = new Transform[0];
    }

    public class CameraCappello
    {
        public int vista;
        public Transform inquadratura;

        public void SwitchCamera(Transform nuovaInquadratura)
        {
            inquadratura = nuovaInquadratura;
        }
    }
}

/// <summary>
/// Another game's input states: while a warning is up, the game's touches wait.
/// </summary>
public class InputManager
{
    public enum StatiInput { GIOCO, WARNING_ENABLED }

    public StatiInput stato;

    public void GoToState(StatiInput nuovoStato)
    {
        stato = nuovoStato;
    }
}

/// <summary>
/// Another game's popups: the last one asked for waits for the player's answer.
/// </summary>
public static class Popups
{
    public static string titolo, descrizione;
    static Action conferma;

    public static void ShowWarningPopup(string titolo, string descrizione, Action conferma, string testoConferma, string testoAnnulla)
    {
        ShowPopup(titolo, descrizione, conferma);
    }

    public static void ShowPopup(string titolo, string descrizione, Action conferma)
    {
        Popups.titolo = titolo;
        Popups.descrizione = descrizione;
        Popups.conferma = conferma;
    }

    /// <summary>The player confirms the popup up.</summary>
    public static void Conferma()
    {
        Action azione = conferma;
        conferma = null;
        azione?.Invoke();
    }
}
