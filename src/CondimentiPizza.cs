using UnityEngine;

/// <summary>
/// The pizza's toppings step: ControllerPizza enables it when the kneading ends and tells it when
/// the toppings are done.
/// </summary>
public class CondimentiPizza : MonoBehaviour
{
    /// <summary> Set by the controller when the toppings step is over. </summary>
    [HideInInspector] public bool onPlayerFinishCook;
}
