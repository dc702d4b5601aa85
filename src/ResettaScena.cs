/*
 * Reloads the active scene by its build index, restarting it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
				

public class ResettaScena : MonoBehaviour
{
	public void Resetta()
	{		
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
