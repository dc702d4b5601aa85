using UnityEngine;

[ExecuteInEditMode] public class CicloGiornoNotte : MonoBehaviour
{
    #region IN GRUPPO
    [Header("Ora del giorno")]
    [Range(0,1)]public float oraDelGiorno;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_13;
        [ToggleBottone] public bool usaLuceGlobale;
        public Gradient coloreAmbiente;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_18;
        [ToggleBottone] public bool usaDirectionalLight;
        public new Light directionalLight;
        public Gradient coloreLuce;
        public AnimationCurve curvaLuce;
        public bool ruotaLuce;
        [EnableIf("ruotaLuce",true)] public Transform pernoLuce;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_22;
        [ToggleBottone] public bool usaCielo;
        [EnableIf("usaCielo",true)] public Material materialeCielo;
        [EnableIf("usaCielo",true)] public Gradient gradienteCieloBasso;
        [EnableIf("usaCielo",true)] public Gradient gradienteCieloAlto;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_242;
        [ToggleBottone] public bool usaAstri;
        public bool invertiRotazioneAstri;
        public ParticleSystem stelle;
        public Transform sole;
        public Transform luna;
        public Box areaSoleLuna;
        public AnimationCurve curvaMovimentoSole;
        public AnimationCurve curvaBuio;
        ParticleSystem.EmissionModule moduloEmissioneStelle;
        float emissioneStelleMassima;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_2422;
        public AudioSource suonoNotte;
        public AudioSource suonoGiorno;
        public AnimationCurve curvaSuonoNotte;
        public AnimationCurve curvaSuonoGiorno;
        [Range(0,1)] public float volumeMassimoSuonoGiorno;
        [Range(0,1)] public float volumeMassimoSuonoNotte;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_2122;
        public Transform containerSpriteColorati;
        [ButtonInspector] [SerializeField] bool inspector_bottone_41;
        public ColoreSpriteGiornoNotte[] listaSprite;

    [Space]
    [SerializeField,HeaderStackable] bool inspector_header_2123;
        public ProprietaCrepuscolo dawnProperties = new ProprietaCrepuscolo();
        public ProprietaCrepuscolo duskProperties = new ProprietaCrepuscolo();

        /// <summary>
        /// The hours (0 to 24) of one twilight: when it starts, when its blue light ends, when it
        /// ends, and the day's span with the hour in play (x first hour, y now, z last hour).
        /// </summary>
        [System.Serializable] public class ProprietaCrepuscolo
        {
            public float dawnStart;
            public float dawnBlueEnd;
            public float dawnEnd;
            public Vector3 timeOfDay;
        }

    #endregion
    #region FUNZIONE UFFICIALE

        float oldOraDelGiorno;
        private void Start() 
        {
            moduloEmissioneStelle = stelle.emission;
            if(moduloEmissioneStelle.rateOverTime.constant != 0) emissioneStelleMassima = moduloEmissioneStelle.rateOverTime.constant;
            #if UNITY_EDITOR
                PrendiSpriteColorati();
                Applica();
            #endif
        }

        private void Update() 
        {
            if(oldOraDelGiorno != oraDelGiorno) Applica();
            oldOraDelGiorno = oraDelGiorno;
        }
    #endregion
    #region FUNZIONI EXTRA

        void Applica()
        {

            //set di luce globale (riflesso in acqua)
                if(usaLuceGlobale) RenderSettings.ambientLight = coloreAmbiente.Evaluate(oraDelGiorno);

            //set di luce diretta
                if(usaDirectionalLight)
                {
                    directionalLight.color = coloreLuce.Evaluate(oraDelGiorno);
                    directionalLight.intensity = curvaLuce.Evaluate(oraDelGiorno);
                    if(ruotaLuce)
                        directionalLight.transform.localEulerAngles = new Vector3(360*oraDelGiorno,90,0);
                }

            //set del cielo
                if(usaCielo) 
                    {
                        materialeCielo.SetColor("_ColoreCieloBasso",gradienteCieloBasso.Evaluate(oraDelGiorno));
                        materialeCielo.SetColor("_ColoreCieloAlto",gradienteCieloAlto.Evaluate(oraDelGiorno));
                    }

            //set del sole e della luna
                if(usaAstri)
                {
                    sole.transform.localPosition = Vector3.Lerp(
                        new Vector3(areaSoleLuna.dimensione.x / 2,areaSoleLuna.posizione.y,0),
                        new Vector3(-areaSoleLuna.dimensione.x / 2,areaSoleLuna.posizione.y,0),
                        curvaMovimentoSole.Evaluate(oraDelGiorno));
                    
                    luna.transform.localPosition = Vector3.Lerp(
                        new Vector3(areaSoleLuna.dimensione.x / 2,areaSoleLuna.posizione.y,0),
                        new Vector3(-areaSoleLuna.dimensione.x / 2,areaSoleLuna.posizione.y,0),
                        curvaMovimentoSole.Evaluate(1-oraDelGiorno));
                        
                    stelle.transform.Rotate(new Vector3(((invertiRotazioneAstri? -1 : 1) * Time.deltaTime) * oraDelGiorno/360,0,0));
                    
                    moduloEmissioneStelle.rateOverTime = curvaBuio.Evaluate(oraDelGiorno)*emissioneStelleMassima;
                }

                if(suonoNotte!=null) suonoNotte.volume = curvaSuonoNotte.Evaluate(oraDelGiorno)*volumeMassimoSuonoNotte;
                if(suonoGiorno!=null) suonoGiorno.volume = curvaSuonoGiorno.Evaluate(oraDelGiorno)*volumeMassimoSuonoGiorno;
                
                for(int i=0; i<listaSprite.Length; i++) listaSprite[i].Applica();        
        }
            
            public void PrendiSpriteColorati()
            {
                if(containerSpriteColorati==null) return;
                listaSprite = containerSpriteColorati.GetComponentsInChildren<ColoreSpriteGiornoNotte>(true);
            }

    #endregion
    #region EDITOR

        void Reset()
        {
            oraDelGiorno = 0;
            coloreAmbiente = new Gradient();

            directionalLight = FindObjectOfType<Light>();
            coloreLuce = new Gradient();

            curvaLuce = new AnimationCurve(new Keyframe(0,0),new Keyframe(0.2f,0,5.87f,5.87f),new Keyframe(0.41f,1,0,0),new Keyframe(0.58f,1),new Keyframe(0.8f,0,-5.87f,-5.87f),new Keyframe(1,0));

            materialeCielo = null;
            gradienteCieloBasso = new Gradient();
            gradienteCieloAlto = new Gradient();
            
            invertiRotazioneAstri = false;
            stelle = null;
            sole = null;
            luna = null;
            areaSoleLuna = new Box();
            curvaMovimentoSole = new AnimationCurve(new Keyframe(0.28f,0,-0.17f,-0.17f),new Keyframe(0.5f,1,0.87f,0.87f),new Keyframe(0.73f,0,-0.17f,-0.17f));
            curvaBuio = new AnimationCurve(new Keyframe(0.28f,0,-0.17f,-0.17f),new Keyframe(0.5f,1,0.87f,0.87f),new Keyframe(0.73f,0,-0.17f,-0.17f));

            suonoNotte = null;
            suonoGiorno = null;
            curvaSuonoNotte = new AnimationCurve(new Keyframe(0,1),new Keyframe(0.2f,1,0,0));
            curvaSuonoGiorno = new AnimationCurve(new Keyframe(0,0),new Keyframe(0.26f,1,0,0));

            Applica();
        }
        
        void OnValidate()
        {
            if(usaAstri && moduloEmissioneStelle.rateOverTime.constant != 0) emissioneStelleMassima = moduloEmissioneStelle.rateOverTime.constant;

            PrendiSpriteColorati();
            Applica();
        }

        void OnDrawGizmosSelected()
        {
            Box area = areaSoleLuna;
            float curva = curvaMovimentoSole.Evaluate(oraDelGiorno);

            Vector2 v1=new Vector2(Mathf.Lerp(area.posizione.x-area.dimensione.x / 2,area.posizione.x+area.dimensione.x / 2,curva),area.posizione.y+area.dimensione.y / 2);
            Vector2 v2=new Vector2(Mathf.Lerp(area.posizione.x-area.dimensione.x / 2,area.posizione.x+area.dimensione.x / 2,curva),area.posizione.y-area.dimensione.y / 2);
            
            Gizmos.color=Color.green;
            Gizmos.DrawLine(new Vector3(v1.x,v1.y,0),new Vector3(v2.x,v2.y,0));
        }

    #endregion
}
