/// <summary>
/// Animation curve shapes, including linear, easing, back and pulse variants.
/// </summary>
public enum TipoCurvaAnimazione
{
	Lineare,
	LineareInversa,
	Smooth,
	Esponenziale,
	Logaritmica,
	LogaritmicaInversa,
	BackOut,
	BackIn,
	Pulse
}
