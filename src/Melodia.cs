/*
 * Serializable data pairing a titolo string with spartito, an ordered list of Note values.
 */
using System.Collections.Generic;

[System.Serializable]
public class Melodia {

    public enum Note
    {
        Pausa, 
        Do,
        Re,
        Mi,
        Fa,
        Sol,
        La,
        Si,
        DoAlto
    }

    public string titolo;
    [Reordable]
    public List<Note> spartito;
}
