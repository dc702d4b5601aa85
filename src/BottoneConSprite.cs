/*
 * A pointer-driven button that plays frame-by-frame sprite animations on an Image for press,
 * release and cancel, then fires a UnityEvent. Pointer down starts the press coroutine, pointer up
 * starts the release coroutine, and leaving the button mid-press stops it and plays the cancel
 * frames instead. The isPressing, isReleasing and isCancelling flags let only one animation start
 * at a time. A press that arrives while another animation runs sets pressQueue, and Lasciato or
 * Cancellato later replays Premuto after a short delay. Menu buttons invoke the event on release;
 * other buttons invoke it once the press frames finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BottoneConSprite : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler
{
    private IEnumerator AnimazionePremuto()
    {
        // Only the press animation also requires canPress.
        if (!this.isPressing && !this.isReleasing && !this.isCancelling && this.canPress)
        {
            this.isPressing = true;
            foreach (Sprite sprite in this.spritePremuto)
            {
                this.iconaEsplosione.overrideSprite = sprite;
                // Each frame is held velocitaAnimazione seconds, the last one included: 5 frames
                // at 0.05 take 0.25 s before Premuto runs.
                yield return new WaitForSeconds(this.velocitaAnimazione);
            }
            this.isPressing = false;
            this.Premuto();
        }
        else
        {
            // A busy press is queued rather than dropped; no frames play for it now.
            this.pressQueue = true;
        }
        yield return null;
        yield break;
    }

    private IEnumerator AnimazioneRelease()
    {
        // A release that arrives while another animation runs plays nothing and is not queued.
        if (!this.isPressing && !this.isReleasing && !this.isCancelling)
        {
            this.isReleasing = true;
            foreach (Sprite sprite in this.spriteRelease)
            {
                this.iconaEsplosione.overrideSprite = sprite;
                yield return new WaitForSeconds(this.velocitaAnimazione);
            }
            this.isReleasing = false;
            this.Lasciato();
        }
        yield return null;
        yield break;
    }

    private IEnumerator AnimazioneCancel()
    {
        if (!this.isPressing && !this.isReleasing && !this.isCancelling)
        {
            this.isCancelling = true;
            foreach (Sprite sprite in this.spriteCancel)
            {
                this.iconaEsplosione.overrideSprite = sprite;
                yield return new WaitForSeconds(this.velocitaAnimazione);
            }
            this.isCancelling = false;
            // Also clears isReleasing, which a stopped release coroutine would otherwise leave set
            // and block every later animation.
            this.isReleasing = false;
            this.Cancellato();
        }
        yield return null;
        yield break;
    }

    public void OnDrag(PointerEventData data)
    {
    }

    public void OnPointerDown(PointerEventData data)
    {
        base.StartCoroutine(this.AnimazionePremuto());
    }

    private void CancellaAnimazioni()
    {
        // Stops every coroutine on this behaviour, so any flag that coroutine set stays set until
        // code clears it.
        base.StopAllCoroutines();
    }

    public void Premuto()
    {
        // Menu buttons fire their event on release instead; this path stops the animation and fires the event.
        // GetPersistentTarget(0) requires at least one persistent listener.
        if (!this.bottoneMenu)
        {
            // For targets whose name contains "Next" or "Return", the last press frame stays on
            // screen; for others, the null override brings back the Image's own sprite.
            if (!this.evento.GetPersistentTarget(0).name.Contains("Next") && !this.evento.GetPersistentTarget(0).name.Contains("Return"))
            {
                this.CancellaAnimazioni();
                this.iconaEsplosione.overrideSprite = null;
            }
            if (this.isReleasing)
            {
                this.isReleasing = false;
            }
            this.evento.Invoke();
        }
    }

    public void Lasciato()
    {
        if (this.bottoneMenu)
        {
            this.evento.Invoke();
        }
        if (this.pressQueue)
        {
            this.pressQueue = false;
            // Calls Premuto directly by name after 0.1 s, so the queued press fires its event
            // without replaying the press frames.
            Invoke("Premuto", 0.1f);
        }
    }

    public void Cancellato()
    {
        this.CancellaAnimazioni();
        if (this.pressQueue)
        {
            this.pressQueue = false;
            Invoke("Premuto", 0.01f);
        }
        this.iconaEsplosione.overrideSprite = null;
    }

    public void OnPointerUp(PointerEventData data)
    {
        base.StartCoroutine(this.AnimazioneRelease());
    }

    public void OnPointerExit(PointerEventData data)
    {
        // Only a press in progress is cancelled; leaving during a release or cancel does nothing.
        if (this.isPressing)
        {
            this.CancellaAnimazioni();
            // StopAllCoroutines left this flag true, and AnimazioneCancel would refuse to start
            // while it is set.
            this.isPressing = false;
            base.StartCoroutine(this.AnimazioneCancel());
        }
    }

    /// <summary>
    /// Seconds per sprite frame, shared by all three animations.
    /// </summary>
    public float velocitaAnimazione;

    public float intervalloClick;

    public float sogliaQueue;

    public AudioClip suonoPremuto;

    public AudioClip suonoLasciato;

    public float randomPitchPremuto;

    public float randomPitchLasciato;

    public GameObject icona;

    /// <summary>
    /// Image whose overrideSprite receives each animation frame.
    /// </summary>
    public Image iconaEsplosione;

    public Image sfondo;

    public Transform pulsante;

    public AnimationCurve curvaIcona;

    public Sprite[] spritePremuto;

    public Sprite[] spriteRelease;

    public Sprite[] spriteCancel;

    public bool isPressing;

    public bool isReleasing;

    public bool isCancelling;

    /// <summary>
    /// Set by a press that arrived while busy; cleared and replayed by Lasciato or Cancellato.
    /// </summary>
    private bool pressQueue;

    private float queueTime;

    public bool premuto;

    private bool canPress = true;

    public UnityEvent evento;

    /// <summary>
    /// Picks release (true) or press completion (false) as the moment the event fires.
    /// </summary>
    public bool bottoneMenu;
}
