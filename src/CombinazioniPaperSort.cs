/// <summary>
/// The paper-sort game's progress, one entry a game; the paper shredder's is alchimiaPapershred.
/// </summary>
public static class CombinazioniPaperSort
{
    public static readonly Progresso alchimiaPapershred = new Progresso();

    public class Progresso
    {
        public int progresso;
        public bool completato;

        public void SetProgress(int valore, bool completo)
        {
            progresso = valore;
            completato = completo;
        }
    }
}
