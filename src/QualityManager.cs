/// <summary>
/// Knows what the scene is showing that costs the most to draw, such as a firework in the air.
/// </summary>
public class QualityManager : Singleton<QualityManager>
{
    public bool isOrdignoInAria;
}
