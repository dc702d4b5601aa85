/*
 * Sets every listed DynamicBone's update rate to frequenzaDesiderata when RiduciFrequenza is
 * called.
 */
using UnityEngine;

public class RiduciFrequenzaDynamicBone : MonoBehaviour
{

    public float frequenzaDesiderata;
    public DynamicBone[] scriptOssa;

    public void RiduciFrequenza()
    {
        foreach (DynamicBone ossa in scriptOssa) ossa.m_UpdateRate = frequenzaDesiderata;
    }
}
