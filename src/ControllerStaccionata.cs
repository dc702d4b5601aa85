using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerStaccionata : MonoBehaviour
{
  [Header("Configurazione attributi Player")]
  public float lerpRotazione; 
  [Header("Movimento Mondo")]
  public float velocitaSpostamento;
  public GameObject livelloErba;
  public GameObject livelloStaccionata;
  public GameObject livelloSfondo;
  public GameObject livelloNuvole;
  public float incrementoErba;
  public float incrementoStaccionata;
  public float incrementoSfondo;
  public float incrementoNuvole;
  public float coordinataResetErba;
  public float coordinataResetStaccionata;
  public float coordinataResetSfondo;
  public float coordinataResetNuvole;
  [Header("Attributi Materiali")]
  public Material materialeStaccionataDaDipingere;
  public Material materialeStaccionataDipinta;
  public GameObject staccionataCorrente;
  public GameObject staccionataVecchia;
  public Transform pennelloTransform;
  public TrailRenderer pennelloScia;
  public Transform pennelloMesh;
  public Transform direzione;
  public Transform centro;
  public CameraDrawTexture scriptCheDisegna;
  public ParticleSystem particellaTerra;
  public AudioClip[] suoniPennello;
  public Touchable triggerTouchable;
  public Text scrittaMetri;
  public AudioClip suonoTerra;
  [Header("Nodi Animazione Staccionata")]
  public Transform posizioneStaccionataSotterrata; 
  public Transform posizioneStaccionataNormale; 
  [SerializeField, ReadOnly]
  private Texture2D texture2D; 
  private bool toccoGiu; 
  private bool isMovingMondo;
  private int metriDipinti;
  private bool canTap;
  private GameObject staccionataTemp;
  [ReadOnly]
  public float coordinataInizialeErba;
  [ReadOnly]
  public float coordinataInizialeStaccionata;  
  [ReadOnly]
  public float coordinataInizialeSfondo;
  [ReadOnly]
  public float coordinataInizialeNuvole;
  [SerializeField, ButtonInspector("ControllaSeDipinto")]
  private bool inspector_bottone_41;
  // Start is called before the first frame update
  private IEnumerator Start() {
    Inizializza(scriptCheDisegna.renderTextureCamera);
    staccionataCorrente.GetComponent<MeshRenderer>().material= materialeStaccionataDaDipingere;
    staccionataTemp = Instantiate(staccionataCorrente);
    staccionataTemp.GetComponent<MeshRenderer>().material = new Material(materialeStaccionataDipinta.shader);
    staccionataTemp.GetComponent<MeshRenderer>().material.CopyPropertiesFromMaterial(materialeStaccionataDipinta);
    staccionataTemp.transform.position = new Vector3(0,-0.5f,0);
    staccionataTemp.transform.rotation = staccionataCorrente.transform.rotation;
    staccionataTemp.transform.localScale = staccionataCorrente.transform.localScale;
    livelloErba.transform.position += new Vector3(0,0,-coordinataInizialeErba);
    livelloStaccionata.transform.position += new Vector3(0,0,-coordinataInizialeStaccionata); 
    livelloSfondo.transform.position += new Vector3(0,0,-coordinataInizialeSfondo); 
    livelloNuvole.transform.position += new Vector3(0,0,-coordinataInizialeNuvole);
    triggerTouchable.eventi.onPress.AddListener(OnPress);
    triggerTouchable.eventi.onDrag.AddListener(OnDrag);
    triggerTouchable.eventi.onRelease.AddListener(OnRelease);
    triggerTouchable.eventi.onKeep.AddListener(OnKeep);
    // The first fence is already standing: its brush paints from the start.
    SetCanTap(true);
    while (true)
    {
      if(GameManager.Instance.giocatoreMorto)
      {
        yield break;
      }
      else if (toccoGiu && canTap)
      {
        scriptCheDisegna.CallBrush(new Vector2 (direzione.transform.position.x, direzione.transform.position.z));
      }
      yield return null;
    }
  }
  public void Inizializza(RenderTexture renderTexture){
    texture2D = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
    RenderTexture.active = renderTexture;
    texture2D.ReadPixels(new Rect(0,0, renderTexture.width, renderTexture.height),0,0);
    texture2D.Apply();
  }
  void SetCanTap(bool valore)
  {
    canTap = valore;
  }
  public void MuoviMondo()
  {
    StartCoroutine(MuoviMondoCoroutine());
  }  
  private IEnumerator MuoviMondoCoroutine()
  {
    Vector3 posizioneInizialeErba = livelloErba.transform.position;
    Vector3 posizioneInizialeStaccionata = livelloStaccionata.transform.position;
    Vector3 posizioneInizialeSfondo = livelloSfondo.transform.position;
    Vector3 posizioneInizialeNuvole = livelloNuvole.transform.position;
    Vector3 movimentoErba = new Vector3(0, 0, incrementoErba);
    Vector3 movimentoStaccionata = new Vector3(0, 0, incrementoStaccionata);
    Vector3 movimentoSfondo = new Vector3(0, 0, incrementoSfondo);
    Vector3 movimentoNuvole = new Vector3(0, 0, incrementoNuvole);
    isMovingMondo = true;
    float tick = 0;
    while(tick < 1)
    {
        tick += Time.deltaTime/velocitaSpostamento;
        livelloStaccionata.transform.position = Vector3.Lerp(posizioneInizialeStaccionata, posizioneInizialeStaccionata + movimentoStaccionata,tick);
        livelloErba.transform.position = Vector3.Lerp(posizioneInizialeErba,posizioneInizialeErba + movimentoErba,tick);
        livelloSfondo.transform.position = Vector3.Lerp(posizioneInizialeSfondo,posizioneInizialeSfondo + movimentoSfondo,tick);
        livelloNuvole.transform.position = Vector3.Lerp(posizioneInizialeNuvole,posizioneInizialeNuvole + movimentoNuvole,tick);
        yield return null;
    }
    if(livelloErba.transform.position.z <= coordinataResetErba)
    {
        livelloErba.transform.position = new Vector3(livelloErba.transform.position.x,livelloErba.transform.position.y,coordinataInizialeErba);
    }
    if(livelloStaccionata.transform.position.z <= coordinataResetStaccionata)
    {
        livelloStaccionata.transform.position = new Vector3(livelloStaccionata.transform.position.x,livelloStaccionata.transform.position.y,coordinataInizialeStaccionata);
    }        
    if(livelloSfondo.transform.position.z <= coordinataResetSfondo)
    {
        livelloSfondo.transform.position = new Vector3(livelloSfondo.transform.position.x,livelloSfondo.transform.position.y,coordinataInizialeSfondo);
    }        
    if(livelloNuvole.transform.position.z <= coordinataResetNuvole)
    {
        livelloNuvole.transform.position = new Vector3(livelloNuvole.transform.position.x,livelloNuvole.transform.position.y,coordinataInizialeNuvole);
    }
    isMovingMondo = false;
  }
  private IEnumerator CoroutineEntraStaccionata()
  {
    yield return new WaitForSeconds(Observer.instance.tempoPenalita);
    float tick = 0;
    while(tick < 1)
    {
      tick += Time.deltaTime * (1/velocitaSpostamento);
      staccionataCorrente.transform.position = Vector3.Lerp(posizioneStaccionataSotterrata.position, posizioneStaccionataNormale.position, tick);
      yield return null;
    }
    staccionataCorrente.transform.rotation = Quaternion.identity;
    particellaTerra.Stop();
    int indiceSuonoCasuale = Random.Range(0, suoniPennello.Length);
    AudioManager.Instance.Play(suoniPennello[indiceSuonoCasuale]);
    SetCanTap(true);
  }
  public void OnPress(Tocco tocco)
  {
      if (tocco.tipoTocco == Tocco.TipoTocco.Press)
      {
      #if UNITY_EDITOR
        Ray ray = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);
      #else
        Ray ray = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);
      #endif
        Physics.Raycast(ray, out RaycastHit hit);
        Debug.DrawLine(hit.point, direzione.transform.position, Color.red, 1f);
        if (hit.transform == pennelloTransform)
        {
          toccoGiu = true;
        }
      }
  }
  public void OnDrag(Tocco tocco)
  {
      if (toccoGiu && canTap)
      {
      #if UNITY_EDITOR
        Ray ray = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);
      #else
        Ray ray = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);
      #endif
        if (!Physics.Raycast(ray, out RaycastHit hit1)) return;
        pennelloTransform.position = new Vector3(pennelloTransform.position.x + (hit1.point.x - pennelloTransform.localPosition.x), pennelloTransform.position.y, pennelloTransform.position.z + (hit1.point.z - pennelloTransform.localPosition.z));
          pennelloMesh.position = pennelloTransform.position;
          RaycastHit hit = hit1;
          direzione.position = hit.point;
          Vector3 destinazione = new Vector3(-hit.point.normalized.x, 0, -hit.point.normalized.z);
          Debug.DrawLine(hit.point, direzione.transform.position, Color.red, 1f);
          pennelloTransform.rotation = Quaternion.Lerp(pennelloTransform.rotation, Quaternion.LookRotation(destinazione), Time.deltaTime * lerpRotazione);
      }
  }
  public void OnKeep(Tocco tocco)
  {
      if (toccoGiu && canTap)
      {
      #if UNITY_EDITOR
        Ray ray = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);
      #else
        Ray ray = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);
      #endif
        if (!Physics.Raycast(ray, out RaycastHit hit1)) return;
        pennelloTransform.position = new Vector3(pennelloTransform.position.x + (hit1.point.x - pennelloTransform.localPosition.x), pennelloTransform.position.y, pennelloTransform.position.z + (hit1.point.z - pennelloTransform.localPosition.z));
        pennelloMesh.position = pennelloTransform.position;
        RaycastHit hit = hit1;
        direzione.position = hit.point;
        Vector3 destinazione = new Vector3(-hit.point.normalized.x, 0, -hit.point.normalized.z);
        Debug.DrawLine(hit.point, direzione.transform.position, Color.red, 1f);
        pennelloTransform.rotation = Quaternion.Lerp(pennelloTransform.rotation, Quaternion.LookRotation(destinazione), Time.deltaTime * lerpRotazione);
            
        scriptCheDisegna.CallBrush(new Vector2(direzione.transform.position.x, direzione.transform.position.z));
        }
  }
  public void OnRelease(Tocco tocco)
  {
    toccoGiu = false;
  }
  public void CambiaStaccionata()
  {
    staccionataVecchia = staccionataCorrente;
    staccionataCorrente = staccionataTemp;
    staccionataCorrente.transform.rotation = staccionataVecchia.transform.rotation;
    staccionataCorrente.transform.localScale = staccionataVecchia.transform.localScale;
    staccionataCorrente.transform.position = posizioneStaccionataSotterrata.position;
    staccionataCorrente.name = "staccionataCorrente" + Observer.instance.staccionateDipinte.ToString();
    StartCoroutine(CoroutineEntraStaccionata());
    staccionataTemp = new GameObject();
    staccionataTemp.transform.position = new Vector3(0,-0.5f,0);
    staccionataTemp.AddComponent<MeshRenderer>().material = new Material(materialeStaccionataDipinta.shader);
    staccionataTemp.GetComponent<MeshRenderer>().material.CopyPropertiesFromMaterial(materialeStaccionataDipinta);
    staccionataTemp.AddComponent<MeshFilter>().mesh = staccionataCorrente.GetComponent<MeshFilter>().mesh;
    staccionataTemp.transform.rotation = staccionataCorrente.transform.rotation;
    staccionataTemp.transform.localScale = staccionataCorrente.transform.localScale;
    if (staccionataCorrente.transform.localRotation == Quaternion.Euler(0, 90, 0))
    {
      staccionataCorrente.transform.position = new Vector3(posizioneStaccionataSotterrata.localPosition.z, posizioneStaccionataSotterrata.localPosition.y, -posizioneStaccionataSotterrata.localPosition.x);
    }
    else if (staccionataCorrente.transform.localRotation == Quaternion.Euler(0, -90, 0))
    {
      staccionataCorrente.transform.position = new Vector3(-posizioneStaccionataSotterrata.localPosition.z, posizioneStaccionataSotterrata.localPosition.y, posizioneStaccionataSotterrata.localPosition.x);
    }
    toccoGiu = false;
  }
  public void ControllaSeDipinto()
  {
    int percentuale = IsPulito();
    int metriMancanti = Observer.instance.metriPerNuovaStaccionata - percentuale;
    if (Observer.instance.metriPerNuovaStaccionata - percentuale <= 0)
    {
      Observer.instance.aggiornaValuta(Observer.instance.valutaPerStaccionata);
      scrittaMetri.color = Color.green;
      AudioManager.Instance.Play(suonoTerra);
      particellaTerra.Play();
    }
    else
      {
        scrittaMetri.color = Color.red;
      }
      scrittaMetri.text = metriMancanti.ToString();
  }
  public int IsPulito()
  {
      Inizializza(scriptCheDisegna.renderTextureCamera);
      int percentuale = AverageColor(texture2D.GetPixels32());
      return percentuale;
  }
  private int AverageColor(Color32[] pixels)
  {
    // Convert from Color32[] to Color[]
    Color[] colors = new Color[pixels.Length];
    for (int i = 0; i < pixels.Length; i++)
      colors[i] = pixels[i];
    // Calculate average
    int total = colors.Length;
    float r = 0;
    float g = 0;
    float b = 0;
    for (int i = 0; i < total; i++)
    {
      r += colors[i].r;
      g += colors[i].g;
      b += colors[i].b;
    }
    return Mathf.RoundToInt((r + g + b) / total * 100);
  }
}
