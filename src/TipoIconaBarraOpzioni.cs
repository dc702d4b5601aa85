/// <summary>
/// Icon kinds for an options bar, with implicit values 0 to 4.
/// </summary>
public enum TipoIconaBarraOpzioni {
  Vibrazione,
  Suono,
  VisualizzatoreTocchi,
  Share,
  Favorites
}
