/*
 * Shows or hides controller by build type: Awake deactivates it whatever IsEditor returns, and
 * Aziona later sets it from whether the current build matches tipoBuild.
 */
using UnityEngine;

public class BuildDependentVisibility : MonoBehaviour
{
	public GameObject controller;

	public BuildDependentVisibility.TipoAttivazione attivazione;

	public BuildDependentVisibility.TipoAzione azione;

	public TipoBuild[] tipoBuild;

	public bool IsEditor()
	{
		return false;
	}

	public bool IsRuntime()
	{
		return false;
	}

	public void Awake()
	{
		if (this.IsEditor())
		{
			this.controller.SetActive(false);
		}
		else
		{
			this.controller.SetActive(false);
		}
	}

	public void Aziona()
	{
		bool corrisponde = this.BuildCorrisponde();
		bool nascondiSe = this.azione == BuildDependentVisibility.TipoAzione.NascondiSe;
		bool mostraSe = this.azione == BuildDependentVisibility.TipoAzione.MostraSe;
		if (!nascondiSe)
		{
			if (mostraSe)
			{
				this.controller.SetActive(corrisponde);
			}
			return;
		}
		this.controller.SetActive(!corrisponde);
	}

	private bool BuildCorrisponde()
	{
		bool debugOn = false;
		bool releaseStore = false;
		// A DebugStore entry matches debug builds and any other entry matches non-debug builds; an
		// empty array matches neither.
		foreach (TipoBuild tipoBuild in this.tipoBuild)
		{
			if (tipoBuild == TipoBuild.DebugStore)
			{
				debugOn = true;
			}
			else
			{
				releaseStore = true;
			}
		}
		return (debugOn && Debug.isDebugBuild) || (releaseStore && !Debug.isDebugBuild);
	}

	private void Reset()
	{
		// Listing both types matches any build, so by default MostraSe shows the controller and
		// NascondiSe hides it.
		this.tipoBuild = new TipoBuild[]
		{
			TipoBuild.DebugStore,
			TipoBuild.ReleaseStore
		};
	}

	public enum TipoAttivazione
	{
		Editor,
		Runtime
	}

	public enum TipoAzione
	{
		NascondiSe,
		MostraSe
	}
}
