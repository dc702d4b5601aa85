/// <summary>
/// Another game's value curves, reached by the toys it lent.
/// </summary>
public static class ValueDistribution
{
    /// <summary>
    /// The Catmull-Rom curve through the points inizio and fine (each end its own neighbour),
    /// read at x: inizio's y at inizio's x, fine's y at fine's x, easing in and out between.
    /// </summary>
    public static float Catmullrom((float x, float y) inizio, (float x, float y) fine, float x)
    {
        float t = (x - inizio.x) / (fine.x - inizio.x);
        float salto = fine.y - inizio.y;
        return inizio.y + salto * (0.5f * t + 1.5f * t * t - t * t * t);
    }
}
