/*
 * Drives a chalkboard with four chalk colours and an eraser. Choosing a tool stores it in gesso,
 * raises that tool's control to the selected height while lowering the others, colours the trail
 * and the chalk sprite, and swaps the chalk and eraser cursors. Taps and holds move the gessetto
 * transform to the touch point and spawn a tap effect, while presses on a control switch the tool
 * by the name of the control's parent. Start waits a second before laying out the controls and
 * capturing the chalk's starting scale and trail width, which every later move relies on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IK;

   public class ControllerLavagna : MonoBehaviour
  {
    /// <summary>
    /// The numeric values are explicit, from 0 for white up to 4 for the eraser.
    /// </summary>
    public enum TipoGesso { Bianco = 0, Rosso = 1, Blu = 2, Verde = 3, Gomma = 4 };

    public TipoGesso gesso;

    public Material materialeLavagna;
    public Material materialeDisegno;

    public Texture quadNero;

    [Header("Vertici Lavagna")]
    public Transform verticeAltoSx;
    public Transform verticeBassoDx;

    public Transform gessetto;
    public Transform cancellino;

    public TrailRenderer trail;

    public float velocitaLerp = 45;
    public float velocitaLerpCancellino = 15;
    public Vector3 scalaCancellino;
    public float larghezzaTrailCancellino = 0.2f;
    public SpriteRenderer spriteRenderGessetto;
    public Sprite textureGessetto;

    public GameObject istanzaTap;

    public AudioClip[] suoniTocco;
    
    [Header("Controlli")]
    public Transform controlli_bianco;
    public Transform controlli_rosso;
    public Transform controlli_verde;
    public Transform controlli_blu;
    public Transform controlli_cancellino;
    public Transform posizioneControlloSelezionato;
    public Transform posizioneControlloRiposo;

    public GameObject cursoreGessetto;
    public GameObject cursoreCancellino;

    /// <summary>
    /// The three-component Vector4 constructor leaves w at 0.
    /// </summary>
    private Vector4 colore = new Vector4(1, 1, 1);
    private Vector4 coloreComplementare;

    private Vector3 posizioneTocco;
    private bool canMove;
    private float coordinataYControlli;
    private GameObject controlloSelezionato;
    private Vector3 scalaInizialeGessetto;
    private float trailSizeInizialeGessetto;

    IEnumerator Start()
    {
      // Because Start is a coroutine, this delay leaves scalaInizialeGessetto and
      // trailSizeInizialeGessetto at zero for the first second; a touch in that time gives the
      // chalk a zero scale and trail width.
      yield return new WaitForSeconds(1f);

      // White and the eraser both start raised; the GessoBianco call below lowers the eraser
      // again.
      controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloSelezionato.transform.position.y);
      controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloRiposo.transform.position.y);
      controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloRiposo.transform.position.y);
      controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloRiposo.transform.position.y);
      controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloSelezionato.transform.position.y);

      // Both values are read back by SetPosizioneTocco each time a chalk colour is active.
      scalaInizialeGessetto = trail.gameObject.transform.localScale;
      trailSizeInizialeGessetto = trail.startWidth;

      GessoBianco();
    }

    public void GessoBianco() { CambiaGesso(TipoGesso.Bianco);}
    public void GessoRosso() { CambiaGesso(TipoGesso.Rosso);}
    public void GessoBlu() { CambiaGesso(TipoGesso.Blu);}
    public void GessoVerde() { CambiaGesso(TipoGesso.Verde);}
    public void Cancellino() { CambiaGesso(TipoGesso.Gomma);}

    /// <summary>
    /// Sets the tool, applies its colour and control layout, enables movement and picks which
    /// cursor is visible.
    /// </summary>
    public void CambiaGesso(TipoGesso gesso)
    {
      // Must come before SetColore, which switches on the stored gesso to decide which control to
      // raise.
      this.gesso = gesso;
      // Each chalk case raises its own control and lowers the eraser control again after SetColore
      // has already done so; only the eraser case shows cursoreCancellino.
      switch(gesso)
      {
        case TipoGesso.Bianco:
          SetColore(new Vector4(255f / 255f, 255f / 255f, 255f / 255f));
          // Every case sets canMove, which IstanziaTap checks before spawning a tap effect.
          canMove = true;
          controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          cursoreGessetto.SetActive(true);
          cursoreCancellino.SetActive(false);
          break;
        case TipoGesso.Rosso:
          SetColore(new Vector4(255f / 255f, 50f / 255f, 50f / 255f));
          canMove = true;
          controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          cursoreGessetto.SetActive(true);
          cursoreCancellino.SetActive(false);
          break;
        case TipoGesso.Verde:
          SetColore(new Vector4(50f / 255f, 240f / 255f, 50f / 255f));
          canMove = true;
          controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          cursoreGessetto.SetActive(true);
          cursoreCancellino.SetActive(false);
          break;
        case TipoGesso.Blu:
          SetColore(new Vector4(50f / 255f, 50f / 255f, 255f / 255f));
          canMove = true;
          controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          cursoreGessetto.SetActive(true);
          cursoreCancellino.SetActive(false);
          break;
        case TipoGesso.Gomma:
          // The eraser colour is a near-black grey of 17/255 on each channel.
          SetColore(new Vector4(17f / 255f, 17f / 255f, 17f / 255f));
          canMove = true;
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          cursoreGessetto.SetActive(false);
          cursoreCancellino.SetActive(true);
          break;
      };
    }

    /// <summary>
    /// Raises exactly one control, the one for the current gesso, to the selected height and lowers
    /// the other four, then applies the colour.
    /// </summary>
    private void SetColore(Vector4 colore)
    {
      switch(gesso)
      {
        case TipoGesso.Bianco:
          controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          break;
        case TipoGesso.Rosso:
          controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          break;
        case TipoGesso.Verde:
          controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          break;
        case TipoGesso.Blu:
          controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloRiposo.transform.position.y);
          break;
        case TipoGesso.Gomma:
          controlli_bianco.transform.position = new Vector3(controlli_bianco.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_rosso.transform.position = new Vector3(controlli_rosso.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_verde.transform.position = new Vector3(controlli_verde.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_blu.transform.position = new Vector3(controlli_blu.transform.position.x, posizioneControlloRiposo.transform.position.y);
          controlli_cancellino.transform.position = new Vector3(controlli_cancellino.transform.position.x, posizioneControlloSelezionato.transform.position.y);
          break;
      };

      this.colore = colore;
      // Colours built by CambiaGesso use three components, so w is 0 and quadNero is set; the
      // trail's texture is chosen only when the colour has a nonzero w.
      this.materialeLavagna.SetTexture("_MainTex", colore.w == 0 ? quadNero : trail.material.mainTexture);

      // Subtracts each channel from 1: red (1, 50/255, 50/255) gives (0, 205/255, 205/255).
      this.coloreComplementare = new Vector4(1, 1, 1) - colore;
      // Alpha is fixed after the subtraction, since 1 minus a w of 0 would leave it at 0.
      this.coloreComplementare.w = 34f / 255f;

      // Start and end use the same colour, so the trail has no gradient along its length.
      this.trail.startColor = this.colore;
      this.trail.endColor = this.colore;

      spriteRenderGessetto.color = this.colore;
    }

    /// <summary>
    /// Puts quadNero on the board material's main texture.
    /// </summary>
    public void Inizializza(RenderTexture renderTexture)
    {
      materialeLavagna.SetTexture("_MainTex", quadNero);
    }

    public void OnTap(Tocco tocco)
    {
      // The eraser only spawns the tap effect; chalk colours first move the chalk to the touch
      // point and then spawn it there.
      switch (gesso)
      {
        case TipoGesso.Gomma:
          IstanziaTap(tocco.posizioneMondo);
          break;
        case TipoGesso.Bianco:
        case TipoGesso.Blu:
        case TipoGesso.Rosso:
        case TipoGesso.Verde:
          SetPosizioneTocco(tocco.posizioneMondo);
          IstanziaTap(tocco.posizioneMondo);
          break;
      }
    }

    /// <summary>
    /// Spawns the tap effect at the given position, turned by the controller's rotation plus a
    /// random z angle from 0 to 359 degrees.
    /// </summary>
    private void IstanziaTap(Vector3 posizione)
    {
      if (canMove)
      {
        // Istanzia qualcosina
        var istanza = Instantiate(istanzaTap);
        istanza.transform.position = posizione;
        istanza.transform.rotation = transform.rotation;
        istanza.transform.rotation = transform.rotation * Quaternion.Euler(0, 0, Random.Range(0, 360));
      }
    }

    public void OnPress(Tocco tocco)
    {
      {
        // Walks every Touchable in the scene to find the touched one; the tool is then chosen by a
        // substring of its parent's name, so each control needs a parent.
        foreach(var controllo in FindObjectsOfType<Touchable>())
        {
          if(controllo == tocco.touchable)
          {
            // The check against the current tool skips reselecting it; the first match that
            // changes the tool returns at once.
            if (controllo.transform.parent.name.Contains("Bianco") && gesso != TipoGesso.Bianco)
            { CambiaGesso(TipoGesso.Bianco); return; }
            // When the touched control is white and white is already active, this chain is still
            // tested against the same parent name.
            if (controllo.transform.parent.name.Contains("Rosso") && gesso != TipoGesso.Rosso)
            { CambiaGesso(TipoGesso.Rosso); return; }
            else if (controllo.transform.parent.name.Contains("Verde") && gesso != TipoGesso.Verde)
            { CambiaGesso(TipoGesso.Verde); return; }
            else if (controllo.transform.parent.name.Contains("Blu") && gesso != TipoGesso.Blu)
            { CambiaGesso(TipoGesso.Blu); return; }
            else if (controllo.transform.parent.name.Contains("Cancellino") && gesso != TipoGesso.Gomma)
            { CambiaGesso(TipoGesso.Gomma); return; }
          }
        }
      }
    }

    public void OnKeep(Tocco tocco)
    {
      // Both branches do the same thing, so holding moves the chalk or the eraser alike.
      switch (gesso)
      {
        case TipoGesso.Gomma:
          SetPosizioneTocco(tocco.posizioneMondo);
          break;
        case TipoGesso.Bianco:
        case TipoGesso.Blu:
        case TipoGesso.Rosso:
        case TipoGesso.Verde:
          SetPosizioneTocco(tocco.posizioneMondo);
          break;
      }
    }

    /// <summary>
    /// Places the drawing point at the touch position and sizes the chalk and trail for the current
    /// tool.
    /// </summary>
    private void SetPosizioneTocco(Vector3 posizione)
    {
      // The z coordinate is dropped, so the point and the chalk below always lie at z 0.
      posizioneTocco = new Vector3(posizione.x, posizione.y);
      switch (gesso)
      {
        case TipoGesso.Bianco:
        case TipoGesso.Blu:
        case TipoGesso.Rosso:
        case TipoGesso.Verde:
          // Chalk colours restore the scale and width captured in Start, undoing any eraser
          // sizing.
          trail.widthMultiplier = trailSizeInizialeGessetto;
          gessetto.transform.localScale = scalaInizialeGessetto;
          // The cursor keeps its x and is pinned to a fixed height of -2.85.
          cursoreGessetto.transform.position = new Vector3(cursoreGessetto.transform.position.x, -2.85f);
          break;
        case TipoGesso.Gomma:
          // The eraser swaps in its own trail width and scale, so the same transform and trail act
          // as both chalk and eraser.
          trail.widthMultiplier = larghezzaTrailCancellino;
          gessetto.transform.localScale = scalaCancellino;
          cursoreCancellino.transform.position = new Vector3(cursoreCancellino.transform.position.x, -2.85f);
          break;
      }
      // Moved last, after the size is set for the current tool.
      gessetto.transform.position = new Vector3(posizioneTocco.x, posizioneTocco.y);
    }
  }
