using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's sprite pools, reached by the name of their object ("Inchiostro" for the ink drops).
/// </summary>
public class MaestroSprite : Singleton<MaestroSprite>
{
    public PoolSystem[] listaPool;

    public Dictionary<string, PoolSystem> pools = new Dictionary<string, PoolSystem>();

    public override void Awake()
    {
        base.Awake();
        foreach (PoolSystem pool in listaPool)
            pools[pool.name] = pool;
    }
}
