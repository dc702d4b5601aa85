/// <summary>
/// Another game's cutscenes, shown through gui. This game has none: gui only keeps the one last
/// asked for.
/// </summary>
public static class Cutscene
{
    public static Gui gui = new Gui();

    public class Gui
    {
        public int ultimaCutscene = -1;

        public void PopConYaiba(int indice)
        {
            ultimaCutscene = indice;
        }
    }
}
