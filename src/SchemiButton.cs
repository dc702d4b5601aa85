/// <summary>
/// Another game's button for changing the screws' layout: whether a change may be asked, and the
/// request waiting for the player.
/// </summary>
public static class SchemiButton
{
    public static bool cambiaSchemaAttivo = true;
    public static bool richiestaCambioSchema;

    public static void showRequestCambioSchema()
    {
        richiestaCambioSchema = true;
    }

    /// <summary>The change has started: the request is answered.</summary>
    public static void aggiornaStatoBottone()
    {
        richiestaCambioSchema = false;
    }
}
