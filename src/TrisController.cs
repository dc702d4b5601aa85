/*
 * Plays noughts and crosses on a nine-cell board against a device opponent. CliccaHotspot places
 * the player's X and, unless that move wins, TurnoAvversario answers with an O; after each move
 * ControllaSeVinto checks the eight lines, shows the winning line and asks UiManager to unlock the
 * next card of the same question. A full board without a winner ends in Pareggio, which clears the
 * board, the pieces and the lines through Ripeti. TuoTurno and SuoTurno paint four turn markers
 * white or black, and Update repaints them every frame while the game is still open.
 */
using UnityEngine;

public class TrisController : MonoBehaviour
{
	/// <summary>
	/// Board cells 0 to 8 in rows; 0 is empty, 1 marks the player's piece and -1 the device's,
	/// placed at doveMetteNemico.
	/// </summary>
	public int[] matrice;
	/// <summary>
	/// The entries from xObj.Length to xObj.Length + 3 hold the turn-marker colours, so this array
	/// needs at least xObj.Length + 4 entries, and oObj does too.
	/// </summary>
	public Color[] colori;
	public GameObject[] xObj;
	public GameObject[] oObj;
	public GameObject[] lineeVittoria;
	public AudioClip[] suoniMatita;
	public AudioClip[] suoni;
	public bool tuoTurno;
	/// <summary>
	/// Taps are ignored while this is true, which it is by default.
	/// </summary>
	public bool cantTouch = true;
	/// <summary>
	/// Once this is set, ControllaSeVinto skips its line checks and Update stops repainting; only
	/// Ripeti clears it.
	/// </summary>
	private bool vinto;
	private int doveMetteNemico;

	public void CliccaHotspot(int val)
	{
		if (!this.cantTouch)
		{
			if (UiManager.Instance.CantTouch)
			{
				return;
			}
			if (this.matrice[val] == 0 && this.IsPieno() && this.vinto)
			{
				this.Pareggio();
			}
			else if (this.matrice[val] == 0 && !this.IsPieno() && !this.vinto)
			{
				// An X only goes on an empty cell while the board has room and nobody has won; the
				// device answers at once unless that X won.
				this.xObj[val].SetActive(value: true);
				this.matrice[val] = 1;
				this.ControllaSeVinto();
				this.SuoTurno();
				if (!this.vinto)
				{
					this.TurnoAvversario();
				}
			}
			// These run after either branch, or after neither, so a tap on a taken cell still
			// re-checks the lines and paints the markers black.
			this.ControllaSeVinto();
			SuoTurno();
		}
	}

	private void Update()
	{
		if (!this.IsPieno() && !this.vinto)
		{
			if (this.tuoTurno)
			{
				this.TuoTurno();
			}
			else
			{
				this.SuoTurno();
			}
		}
	}

	private void TurnoAvversario()
	{
		// In Compari, each empty cell first makes itself the target, and the branches there only
		// repeat that assignment, so the O goes to the highest-indexed empty cell: with cells 2, 5
		// and 7 empty, it lands on 7.
		this.doveMetteNemico = 0;
		bool flag = false;
		for (int i = 0; i < this.matrice.Length; i++)
		{
			if (this.matrice[i] == 0)
			{
				this.Compari(10, i);
				if (!flag)
				{
					this.Compari(8, i);
				}
				if (!flag)
				{
					this.Compari(1, -9999);
				}
			}
		}
		// The board is full here when the player's X took the last cell, and the draw restarts the
		// game through Ripeti.
		if (this.IsPieno() && !this.vinto)
		{
			this.Pareggio();
		}
		else
		{
			this.oObj[this.doveMetteNemico].SetActive(value: true);
			this.matrice[this.doveMetteNemico] = -1;
			this.ControllaSeVinto();
			if (!this.vinto)
			{
				this.TuoTurno();
			}
			else
			{
				this.SuoTurno();
			}
		}
	}

	/// <summary>
	/// Any zero cell means there is room left; an empty array counts as full.
	/// </summary>
	private bool IsPieno()
	{
		foreach (int cella in this.matrice)
		{
            if (cella == 0)
            {
                return false;
            }
		}
		return true;
	}

	public void Compari(int cosa, int dove)
	{
		// A dove of -9999 keeps the current target; any other value becomes the target before the
		// checks.
		if (dove != -9999)
		{
			this.doveMetteNemico = dove;
		}
		if (cosa == 10 && this.matrice[this.doveMetteNemico] == 0 && (this.matrice[7] + 7 == cosa || this.matrice[6] + 6 == cosa || this.matrice[5] + 5 == cosa || this.matrice[4] + 4 == cosa || this.matrice[3] + 3 == cosa || this.matrice[2] + 2 == cosa || this.matrice[1] + 1 == cosa || this.matrice[0] == cosa))
		{
			this.doveMetteNemico = dove;
		}
		if (cosa == 6)
		{
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[8] + this.matrice[0] == cosa || this.matrice[7] + this.matrice[1] == cosa || this.matrice[6] + this.matrice[2] == cosa))
			{
				this.doveMetteNemico = dove;
			}
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[4] + this.matrice[6] == cosa || this.matrice[5] + this.matrice[7] == cosa || this.matrice[3] + this.matrice[8] == cosa))
			{
				this.doveMetteNemico = dove;
			}
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[5] + this.matrice[3] == cosa || this.matrice[4] + this.matrice[2] == cosa || this.matrice[3] + this.matrice[1] == cosa))
			{
				this.doveMetteNemico = dove;
			}
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[0] + this.matrice[1] == cosa || this.matrice[3] + this.matrice[4] == cosa || this.matrice[6] + this.matrice[7] == cosa))
			{
				this.doveMetteNemico = dove;
			}
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[1] + this.matrice[2] == cosa || this.matrice[4] + this.matrice[5] == cosa || this.matrice[7] + this.matrice[8] == cosa))
			{
				this.doveMetteNemico = dove;
			}
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[2] + this.matrice[5] == cosa || this.matrice[5] + this.matrice[8] == cosa || this.matrice[0] + this.matrice[3] == cosa))
			{
				this.doveMetteNemico = dove;
			}
			if (this.matrice[this.doveMetteNemico] == 0 && (this.matrice[4] + this.matrice[8] == cosa || this.matrice[4] + this.matrice[6] == cosa))
			{
				this.doveMetteNemico = dove;
			}
		}
		if (cosa == 8 && this.matrice[this.doveMetteNemico] == 0 && (this.matrice[7] + 1 == cosa || this.matrice[6] + 2 == cosa || this.matrice[5] + 3 == cosa || this.matrice[4] + 4 == cosa || this.matrice[3] + 5 == cosa || this.matrice[2] + 6 == cosa || this.matrice[1] + 7 == cosa || this.matrice[0] == cosa))
		{
			this.doveMetteNemico = dove;
		}
	}

	private void TuoTurno()
	{
		int nObj = this.xObj.Length;
		// The four turn markers sit in oObj right after its first xObj.Length entries; each one
		// gets its colour stored in colori and copied into its material.
		this.colori[nObj] = Color.white;
		this.oObj[nObj].GetComponent<MeshRenderer>().material.color = this.colori[nObj];
		this.colori[nObj + 1] = Color.white;
		this.oObj[nObj + 1].GetComponent<MeshRenderer>().material.color = this.colori[nObj + 1];
		this.colori[nObj + 2] = Color.white;
		this.oObj[nObj + 2].GetComponent<MeshRenderer>().material.color = this.colori[nObj + 2];
		this.colori[nObj + 3] = Color.white;
		this.oObj[nObj + 3].GetComponent<MeshRenderer>().material.color = this.colori[nObj + 3];
	}

	private void SuoTurno()
	{
		int nObj = this.xObj.Length;
		this.colori[nObj] = Color.black;
		this.oObj[nObj].GetComponent<MeshRenderer>().material.color = this.colori[nObj];
		this.colori[nObj + 1] = Color.black;
		this.oObj[nObj + 1].GetComponent<MeshRenderer>().material.color = this.colori[nObj + 1];
		this.colori[nObj + 2] = Color.black;
		this.oObj[nObj + 2].GetComponent<MeshRenderer>().material.color = this.colori[nObj + 2];
		this.colori[nObj + 3] = Color.black;
		this.oObj[nObj + 3].GetComponent<MeshRenderer>().material.color = this.colori[nObj + 3];
	}

	private void CanPlay()
	{
		this.xObj[this.xObj.Length - 1].SetActive(value: true);
	}

	public void ControllaSeVinto()
	{
		if (!this.vinto)
		{
			// The lines are tried in order: rows, then columns, then the diagonals 0-4-8 and
			// 2-4-6. A sum of 3 means three X and -3 means three O, and both light the same
			// lineeVittoria entry; for example, X on 0, 4 and 8 lights entry 6.
			if (this.matrice[0] + this.matrice[1] + this.matrice[2] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[0].SetActive(value: true);
			}
			else if (this.matrice[0] + this.matrice[1] + this.matrice[2] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[0].SetActive(value: true);
			}
			else if (this.matrice[3] + this.matrice[4] + this.matrice[5] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[1].SetActive(value: true);
			}
			else if (this.matrice[3] + this.matrice[4] + this.matrice[5] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[1].SetActive(value: true);
			}
			else if (this.matrice[6] + this.matrice[7] + this.matrice[8] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[2].SetActive(value: true);
			}
			else if (this.matrice[6] + this.matrice[7] + this.matrice[8] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[2].SetActive(value: true);
			}
			else if (this.matrice[0] + this.matrice[3] + this.matrice[6] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[3].SetActive(value: true);
			}
			else if (this.matrice[0] + this.matrice[3] + this.matrice[6] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[3].SetActive(value: true);
			}
			else if (this.matrice[1] + this.matrice[4] + this.matrice[7] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[4].SetActive(value: true);
			}
			else if (this.matrice[1] + this.matrice[4] + this.matrice[7] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[4].SetActive(value: true);
			}
			else if (this.matrice[2] + this.matrice[5] + this.matrice[8] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[5].SetActive(value: true);
			}
			else if (this.matrice[2] + this.matrice[5] + this.matrice[8] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[5].SetActive(value: true);
			}
			else if (this.matrice[0] + this.matrice[4] + this.matrice[8] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[6].SetActive(value: true);
			}
			else if (this.matrice[0] + this.matrice[4] + this.matrice[8] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[6].SetActive(value: true);
			}
			else if (this.matrice[2] + this.matrice[4] + this.matrice[6] == 3)
			{
				this.vinto = true;
				this.lineeVittoria[7].SetActive(value: true);
			}
			else if (this.matrice[2] + this.matrice[4] + this.matrice[6] == -3)
			{
				this.vinto = true;
				this.lineeVittoria[7].SetActive(value: true);
			}
		}
		// Any call made while vinto is set reaches this point, not only the call that found the
		// line.
		if (this.vinto)
		{
			UiManager.Instance.SbloccaCartaFinale(QuestionDatabase.Instance.GetNextCardOfSameQuestion(), 6);
		}
	}

	public void Ripeti()
	{
		this.vinto = false;
		// xObj and oObj are indexed by cell here, so they need at least nine entries.
		for (int i = 0; i < this.matrice.Length; i++)
		{
			this.matrice[i] = 0;
			this.xObj[i].SetActive(value: false);
			this.oObj[i].SetActive(value: false);
		}
		for (int j = 0; j < this.lineeVittoria.Length; j++)
		{
			this.lineeVittoria[j].SetActive(value: false);
		}
		// The board reopens with the turn markers black.
		this.SuoTurno();
	}

	private void Pareggio()
	{
		this.Ripeti();
	}
}
