using System.Collections;
using UnityEngine;

/// <summary>
/// The level's bookkeeping: how many of the game's tasks are done, and a helper that stops an
/// object's animator so that code can move it.
/// </summary>
public class UtilityLevel : SingletonIstanziabile<UtilityLevel>
{
    public int missioniDelGiocoFatte;

    public static UtilityLevel Instance()
    {
        return instance;
    }

    /// <summary>
    /// After attesa seconds, turns off the animator on the object, if it has one.
    /// </summary>
    public static IEnumerator PauseAnimator(Transform oggetto, float attesa)
    {
        yield return new WaitForSeconds(attesa);
        Animator animator = oggetto.GetComponent<Animator>();
        if (animator != null)
            animator.enabled = false;
    }
}
