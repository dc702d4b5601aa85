using System.Collections.Generic;
using System.Linq;
using CalveNor.Shared.Utils;
using UnityEngine;

/// <summary>
/// The game's touch system, run by the Touchables themselves: the first one to update in a frame
/// does the work, the others find it done. It reads the touches (the mouse as finger 0, through
/// InputUtil), finds the nearest enabled Touchable along each touch's ray from Camera.main (3D and
/// 2D colliders, its own or a child's; colliders of no Touchable do not block) and raises its
/// phases: onPress when a finger goes down over it; onKeep every later frame while held;
/// onBeginDrag once the finger has moved past sogliaDrag, then onDrag each frame it moves;
/// onLongPress once after tempoLongPress held without dragging; onRelease when it lifts, then
/// onTap for a short press without drag (and onDoubleTap for the second tap within tempoDoppioTap)
/// or onSwipe for a drag faster than velocitaSwipe; onCancel, and nothing else, when the system
/// cancels it. All of these go to the Touchable that got onPress, also after the finger has left
/// it, so that it always gets its onRelease; onEnter and onExit go to the Touchables that the held
/// finger moves onto and off.
/// </summary>
public static class GestoreTocchi
{
    static readonly Dictionary<int, Tocco> tocchi = new Dictionary<int, Tocco>();
    static int ultimoFrame = -1;

    public static void Aggiorna()
    {
        if (Time.frameCount == ultimoFrame) return;
        // A frame count going back means the engine started again: the old touches are gone.
        if (Time.frameCount < ultimoFrame) tocchi.Clear();
        ultimoFrame = Time.frameCount;
        Camera telecamera = Camera.main;
        if (telecamera == null) return;

        foreach (Touch touch in InputUtil.touches)
        {
            Tocco tocco;
            if (touch.phase == TouchPhase.Began)
            {
                tocco = new Tocco(Tocco.TipoTocco.Press) { idTocco = touch.fingerId, orarioInizio = Time.time, posizioneSchermo = touch.position };
                tocchi[touch.fingerId] = tocco;
                Leggi(tocco, touch.position, telecamera);
                tocco.touchable = tocco.sopra;
                tocco.posizioneMondoIniziale = tocco.posizioneMondo;
                tocco.deltaPosizioneMondo = Vector3.zero;
                if (tocco.touchable != null) tocco.touchable.PressInvoke(tocco);
                continue;
            }
            if (!tocchi.TryGetValue(touch.fingerId, out tocco)) continue;

            Touchable eraSopra = tocco.sopra;
            tocco.RicordaPrecedente();
            Leggi(tocco, touch.position, telecamera);
            Touchable bersaglio = tocco.touchable;
            if (touch.phase == TouchPhase.Canceled)
            {
                tocchi.Remove(touch.fingerId);
                tocco.tipoTocco = Tocco.TipoTocco.Cancel;
                if (bersaglio != null) bersaglio.CancelInvoke(tocco);
                continue;
            }
            float durata = Time.time - tocco.orarioInizio;
            if (touch.phase == TouchPhase.Ended)
            {
                tocchi.Remove(touch.fingerId);
                tocco.tipoTocco = Tocco.TipoTocco.Release;
                if (bersaglio == null) continue;
                bersaglio.ReleaseInvoke(tocco);
                if (!tocco.trascinato && durata <= bersaglio.tempoTap)
                {
                    bersaglio.eventi.onTap.Invoke(tocco);
                    if (Time.time - bersaglio.orarioUltimoTap <= bersaglio.tempoDoppioTap)
                    {
                        bersaglio.eventi.onDoubleTap.Invoke(tocco);
                        bersaglio.orarioUltimoTap = float.NegativeInfinity;
                    }
                    else bersaglio.orarioUltimoTap = Time.time;
                }
                else if (tocco.trascinato && tocco.direzioneDaInizioTocco.magnitude >= bersaglio.velocitaSwipe * durata)
                    bersaglio.eventi.onSwipe.Invoke(tocco);
                continue;
            }

            tocco.tipoTocco = Tocco.TipoTocco.Keep;
            if (tocco.sopra != eraSopra)
            {
                if (eraSopra != null) eraSopra.eventi.onExit.Invoke(tocco);
                if (tocco.sopra != null) tocco.sopra.eventi.onEnter.Invoke(tocco);
            }
            if (bersaglio == null) continue;
            bersaglio.eventi.onKeep.Invoke(tocco);
            if (!bersaglio.dragDisabled && !tocco.trascinato && tocco.direzioneDaInizioTocco.magnitude > bersaglio.sogliaDrag)
            {
                tocco.trascinato = true;
                bersaglio.eventi.onBeginDrag.Invoke(tocco);
            }
            if (!bersaglio.dragDisabled && tocco.trascinato && tocco.deltaPosizioneSchermo != Vector2.zero)
                bersaglio.eventi.onDrag.Invoke(tocco);
            if (!tocco.trascinato && !tocco.premutoALungo && durata >= bersaglio.tempoLongPress)
            {
                tocco.premutoALungo = true;
                bersaglio.eventi.onLongPress.Invoke(tocco);
            }
        }
    }

    /// <summary>
    /// Reads where the touch is this frame and what is under it.
    /// </summary>
    static void Leggi(Tocco tocco, Vector2 posizione, Camera telecamera)
    {
        Ray raggio = telecamera.ScreenPointToRay(posizione);
        tocco.hits = Physics.RaycastAll(raggio).OrderBy(h => h.distance).ToArray();
        tocco.hit = default;
        tocco.sopra = null;
        float distanza = float.PositiveInfinity;
        foreach (RaycastHit hit in tocco.hits)
        {
            Touchable touchable = hit.collider.GetComponentInParent<Touchable>();
            if (touchable == null || !touchable.isActiveAndEnabled) continue;
            tocco.sopra = touchable;
            tocco.hit = hit;
            distanza = hit.distance;
            break;
        }
        foreach (RaycastHit2D hit in Physics2D.GetRayIntersectionAll(raggio))
        {
            Touchable touchable = hit.collider.GetComponentInParent<Touchable>();
            if (touchable == null || !touchable.isActiveAndEnabled || hit.distance >= distanza) continue;
            tocco.sopra = touchable;
            tocco.hit = default;
            distanza = hit.distance;
        }

        Touchable riferimento = tocco.touchable != null ? tocco.touchable : tocco.sopra;
        Vector3 piano = riferimento != null ? riferimento.transform.position : Vector3.zero;
        float profondita = Vector3.Dot(piano - telecamera.transform.position, telecamera.transform.forward);
        Vector3 posizioneMondo = telecamera.ScreenToWorldPoint(new Vector3(posizione.x, posizione.y, profondita));

        tocco.deltaPosizioneSchermo = posizione - tocco.posizioneSchermo;
        tocco.velocita = Time.deltaTime > 0f ? tocco.deltaPosizioneSchermo.magnitude / Time.deltaTime : 0f;
        tocco.posizioneSchermo = posizione;
        tocco.direzioneDaInizioTocco += tocco.deltaPosizioneSchermo;
        tocco.deltaPosizioneMondo = posizioneMondo - tocco.posizioneMondo;
        tocco.posizioneMondo = posizioneMondo;
    }
}
