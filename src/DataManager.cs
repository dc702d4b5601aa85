/// <summary>
/// The game's data in play: the inventory.
/// </summary>
public class DataManager
{
    public static DataManager Instance { get; } = new DataManager();

    public DatiInventario Inventario = new DatiInventario();

    public class DatiInventario
    {
        /// <summary>
        /// The first place where books are parked.
        /// </summary>
        public int primaPosizioneParcheggiataLibri;

        /// <summary>
        /// The butterflies collected.
        /// </summary>
        public int farfalle;
    }

    /// <summary>
    /// Adds butterflies to the inventory.
    /// </summary>
    public void AggiungiFarfalleInventario(int quante)
    {
        Inventario.farfalle += quante;
    }
}
