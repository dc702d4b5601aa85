/// <summary>
/// The fence painting's tally: the wait before a new fence comes up, the fences painted, the
/// metres a fence needs to count as painted and the currency a painted fence earns.
/// </summary>
public class Observer : SingletonIstanziabile<Observer>
{
    public float tempoPenalita;
    public int staccionateDipinte;
    public int metriPerNuovaStaccionata;
    public int valutaPerStaccionata;
    public int valuta;

    public void aggiornaValuta(int quantita)
    {
        valuta += quantita;
    }
}
