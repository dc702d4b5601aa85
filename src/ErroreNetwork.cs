/*
 * Result codes; NessunErrore is 0, so it is the default of any unassigned ErroreNetwork field.
 */
using UnityEngine;
public enum ErroreNetwork
{
    NessunErrore,
    ErroreParsing,
    CampoNonDisponibile,
    UsernameNonDisponibile,
    MailNonDisponibile,
    PasswordErrata,
    UsernameNonTrovato,
    MailNonTrovata,
    MailNecessaria,
    ErroreDiRete,
    ErroreSconosciuto
}
