using UnityEngine;
/// <summary>
/// Mesi con indici corrispondenti e compatibili con il formato standard <see cref="System.DateTime"/>
/// </summary>
public enum Mese {
    /// <summary>
    /// Starting at 1 lets (Mese)date.Month cast directly, e.g. Dicembre = 12.
    /// </summary>
    Gennaio = 1,
    Febbraio,
    Marzo,
    Aprile,
    Maggio,
    Giugno,
    Luglio,
    Agosto,
    Settembre,
    Ottobre,
    Novembre,
    Dicembre
}
