using System;
using UnityEngine;

/// <summary>
/// The coupon codes the game accepts and the coins they give, saved.
/// </summary>
public class CouponSystem : MonoBehaviour
{
    public static CouponSystem instance { get; private set; }

    private const string MONETE_PREF = "monete";

    public string[] whitelist;

    public int monete => CellarDoor.GetInt(MONETE_PREF);

    private void Awake()
    {
        instance = this;
    }

    public bool CheckCouponInWhitelist(string codice)
    {
        return Array.IndexOf(whitelist, codice) >= 0;
    }

    public void AggiungiMonete(int quantita)
    {
        CellarDoor.SetInt(MONETE_PREF, monete + quantita);
    }
}
