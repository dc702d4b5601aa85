using UnityEngine;

/// <summary>
/// The reading statistics: the pages read out of the pages in all, and the time spent.
/// </summary>
public class Statistics : SingletonIstanziabile<Statistics>
{
    public int pagineLette;
    public int pagineTotali;
    public float tempo;

    public static Statistics Instance()
    {
        return instance;
    }

    public void SetLecturedPageWise(int pagineLette, int pagineTotali, float tempo)
    {
        this.pagineLette = pagineLette;
        this.pagineTotali = pagineTotali;
        this.tempo = tempo;
    }
}

/// <summary>
/// One unit of the statistics: pages completed and in all for each part, and whether the game's
/// answer was right (0 while unanswered).
/// </summary>
[System.Serializable]
public class UnitaStatistica
{
    public int[] pagineCompletate = new int[2];
    public int[] pagineTotali = new int[2];
    public int rispostaGiocoCorretta;
}
