/*
 * Holds a three-part version number and orders versions by major, then minor, then hotfix, with
 * the first differing part deciding. ToString, the comparison operators, Equals and GetHashCode
 * read only the three integers; stringaVersione takes no part in them.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

[System.Serializable]
public class Versione
{
    // CAMPI
    public string stringaVersione;
    public int majorVersion, minorVersion, hotfixVersion;


    // METODI PUBBLICI
    public void Stampa()
    {
    }

    public override string ToString()
    {
        // Joins the integers with dots: 1, 2, 3 give "1.2.3".
        return (majorVersion + "." + minorVersion + "." + hotfixVersion);
    }


    // OPERATORI DI CONFRONTO TRA DUE VERSIONI
    public static bool operator >(Versione uno, Versione due)
    {
        // Both operands are dereferenced, so a null operand throws NullReferenceException.
        // Example: 1.2.3 > 1.1.9 is true, decided by minor, while equal versions give false.
        if (uno.majorVersion > due.majorVersion) return true;
        else if (uno.majorVersion < due.majorVersion) return false;
        else  // è uguale
        {
            if (uno.minorVersion > due.minorVersion) return true;
            else if (uno.minorVersion < due.minorVersion) return false;
            else // è uguale
            {
                if (uno.hotfixVersion > due.hotfixVersion) return true;
                else
                {
                    return false;
                }
            }
        }
    }

    public static bool operator <(Versione uno, Versione due)
    {
        if (uno.majorVersion < due.majorVersion) return true;
        else if (uno.majorVersion > due.majorVersion) return false;
        else // è uguale
        {
            if (uno.minorVersion < due.minorVersion) return true;
            else if (uno.minorVersion > due.minorVersion) return false;
            else // è uguale
            {
                if (uno.hotfixVersion < due.hotfixVersion) return true;
                else
                {
                    return false;
                }
            }
        }
    }

    public static bool operator ==(Versione uno, Versione due)
    {
        if (uno.majorVersion == due.majorVersion && uno.minorVersion == due.minorVersion && uno.hotfixVersion == due.hotfixVersion)
        {
            return true;
        }
        else return false;
    }

    public static bool operator !=(Versione uno, Versione due)
    {
        if (uno == due) return false;
        else return true;
    }

    public static bool operator >= (Versione uno, Versione due)
    {
        // Built from > and ==, so up to two full comparisons run.
        return (uno > due || uno == due);
    }
    public static bool operator <= (Versione uno, Versione due)
    {
        return (uno < due || uno == due);
    }

    public override bool Equals(object oggettoDaComparare)
    {
        // The is test is false for null as well as for other types, so both cases log and return
        // false.
        if (!(oggettoDaComparare is Versione))
        {
            Debug.Log("Errore: oggetto non di tipo Versione");
            return false;
        }

        Versione temp = (Versione)oggettoDaComparare;

        // Uses the overloaded == because both sides are typed Versione, so it compares the three
        // numbers, not references.
        if (this == temp)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Combines the three numbers, so equal versions give the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // For 1.2.3: 17*31+1 = 528, then 528*31+2 = 16370, then 16370*31+3 = 507473; unchecked
            // lets large values wrap instead of throwing.
            int hash = 17;
            hash = hash * 31 + majorVersion;
            hash = hash * 31 + minorVersion;
            hash = hash * 31 + hotfixVersion;
            return hash;
        }
    }
}
