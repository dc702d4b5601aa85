/// <summary>
/// Picks random indices without repeating the last one (the coloured pencils' box schemes).
/// </summary>
public class RandomizerNonRipete
{
}
