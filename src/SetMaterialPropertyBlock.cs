/*
 * Applies a list of named float or vector shader values to this object's MeshRenderer through a
 * MaterialPropertyBlock, which changes this renderer without editing the shared material. Start
 * applies the values and then marks the component ready. After that, each inspector edit reapplies
 * them through OnValidate. Before Start, OnValidate does nothing.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class SetMaterialPropertyBlock : MonoBehaviour
{
    public List<ValoriParametro> listaValoriDaCambiare;
    private MaterialPropertyBlock materialBlock;
    private MeshRenderer meshRenderer;
    private bool inizializzato = false;
    
   
    public enum TipoParametro {Float, Vector}
    
    [Serializable]
    public class ValoriParametro
    {
        public TipoParametro tipoParametro;
        public string nomeParametro;
        /// <summary>
        /// EnableIf greys out the field in the inspector unless tipoParametro matches.
        /// </summary>
        [EnableIf("IsFloat")]
        public float valoreParametroFloat;
        [EnableIf("IsVector")]
        public Vector4 valoreParametroVector;

        public bool IsFloat()
        {
            return tipoParametro == TipoParametro.Float;
        }

        public bool IsVector()
        {
            return tipoParametro == TipoParametro.Vector;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        ChangePropertyBlock();
        inizializzato = true;
    }

    private void ChangePropertyBlock()
    {
        PrendiReferences();

        foreach (var item in listaValoriDaCambiare)
        {
            if (item.tipoParametro == TipoParametro.Float)
                materialBlock.SetFloat(item.nomeParametro, item.valoreParametroFloat);
            else if (item.tipoParametro == TipoParametro.Vector)
                materialBlock.SetVector(item.nomeParametro, item.valoreParametroVector);
        }
        
        // Precondition: the object needs a MeshRenderer.
        meshRenderer.SetPropertyBlock(materialBlock);
    }

    private void PrendiReferences()
    {
        // A new block is made on every call, so entries removed from the list do not linger on the
        // renderer.
        materialBlock = new MaterialPropertyBlock();

        meshRenderer = GetComponent<MeshRenderer>();
    }

    private void OnValidate()
    {
        if (inizializzato)
        {
            ChangePropertyBlock();
        }
    }
}
