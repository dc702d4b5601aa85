using UnityEngine;

/// <summary>
/// Singleton that creates numeroCanali child AudioSources in Awake and plays clips on them.
/// </summary>
[AddComponentMenu("Tools/AudioManager")]
public class AudioManager : Singleton<AudioManager>
{
    [Header("Riproduzioni canali audio:"), Space(2)]

    [Tooltip("Quanti canali avra l'end manager", order = 0)]
    public int numeroCanali = 4;


    [Header("Limita suoni contemporanei:"), Space(2)]
    [Tooltip("Se attivo limita quante tracce audio possono essere contemporanee", order = 1)]
    public bool limitaSuoniContemporanei = false;
    [EnableIf("limitaSuoniContemporanei", true), Tooltip("Massimo suoni contemporanei", order = 2)]
    public int maxSuoniContemporanei = 9; 

    private AudioSource[] canali;

    public override void Awake()
    {
        base.Awake();
        // The array size is fixed when Awake runs. Changing numeroCanali afterwards makes the
        // loops below index past the array.
        canali = new AudioSource[numeroCanali];

        for (int i = 0; i < numeroCanali; i++)
        {
            var ao = new GameObject("AudioSourceCreated");
            ao.transform.SetParent(transform);
            var source = ao.AddComponent<AudioSource>();
            canali[i] = source;
        }
    }
    
    /// <summary>
    /// Se channel = -1 cerca automaticamente il primo channel libero
    /// </summary>
    public void Play(AudioClip clip, float pitch = 1, float randomPitch = 0, float volume = 1, int channel = 0, bool waitForComplete = false, bool playOnEmptyChannel = true)
    {
        if (limitaSuoniContemporanei)
        {
            int isPlayingNumero = 0;
            for (int i = 0; i < numeroCanali; i++)
            {
                if (IsChannelPlaying(i))
                {
                    isPlayingNumero++;
                }
            }
            // Playback is skipped only when the count of playing channels is strictly greater than
            // maxSuoniContemporanei.
            if (isPlayingNumero > maxSuoniContemporanei)
            {
                return;
            }
        }

        // Se non trova nessun canale ritorna
        if (channel >= numeroCanali)
        {
            return;
        }

        // The pitch is randomised inside [pitch - randomPitch, pitch + randomPitch]. For example,
        // 1 with 0.2 gives a value from 0.8 to 1.2.
        float destinationPitch = pitch + Random.Range(-randomPitch, randomPitch);

        if (channel == -1) // Se channel = -1 cerca il primo libero e riproducilo in quel canale
        {
            for (int i = 0; i < numeroCanali; i++)
            {
                // A channel counts as busy if its time is above zero or it is playing. If every
                // channel is busy, the loop finds no channel and nothing plays.
                if (waitForComplete
                    && (canali[i].time > 0 || canali[i].isPlaying)) continue;

                if(playOnEmptyChannel && (canali[i].time > 0 || canali[i].isPlaying))
                {
                    continue;
                }

                canali[i].pitch = destinationPitch;
                // PlayOneShot layers the clip on top of any sound already playing on the source.
                // The source pitch applies to all of those sounds.
                canali[i].PlayOneShot(clip, volume);
                break;
            }
        }
        else // Se channel è valido riproduce nel canale che gli è stato passato
        {
            if (waitForComplete
                    && (canali[channel].time > 0 || canali[channel].isPlaying)) return;

            if (playOnEmptyChannel && (canali[channel].time > 0 || canali[channel].isPlaying))
            {
                return;
            }

            canali[channel].pitch = destinationPitch;
            canali[channel].PlayOneShot(clip, volume);
        }
    }


    /// <summary>
    /// Riproduce
    /// </summary>
    public void Play(AudioClip[] arrayClip, float pitch = 1, float randomPitch = 0, float volume = 1, int channel = 0, bool waitForComplete = false, bool playOnEmptyChannel = true)
    {
        // Picks one clip at random. This throws if the array is empty.
        Play(arrayClip[Random.Range(0, arrayClip.Length)], pitch, randomPitch, volume, channel, waitForComplete, playOnEmptyChannel);
    }

    [Header("Sorgenti in loop:"), Space(2)]
    [Tooltip("Sorgenti proprie dei suoni in loop di un giocattolo (sabbia e giro della calamita)")]
    public AudioSource migliorSuonoRumoreSabbia;
    public AudioSource migliorAccessorioCalamita;
    [Tooltip("Sorgente del cambio pannocchia (popcorn), portata accanto alla pannocchia")]
    public AudioSource VachedilloXS;

    /// <summary>
    /// Puts the clip on one of the loop sources and plays it in a loop; a null clip stops it.
    /// </summary>
    public void UpdatedAudioSource(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.loop = true;
        if (clip == null) source.Stop();
        else source.Play();
    }

    /// <summary>
    /// Plays a scene's own source in a loop next to the channels (a toy's background sound).
    /// </summary>
    public void AddAudioSourceLoopingNoPause(AudioSource source)
    {
        source.loop = true;
        if (!source.isPlaying) source.Play();
    }

    /// <summary> Riproduci una clip su un canale vuoto, pitch e volume default </summary>
    public void Play(AudioClip suono)
    {
        // Always uses channel 0 and passes playOnEmptyChannel as false, so it can overlap a sound
        // already playing there.
        Play(suono, 1f, 0f, 1f, 0, false, false);
    }

    /// <summary> Riproduci una clip su un canale vuoto, pitch random e volume default </summary>
    public void PlayWithRandomPitch(AudioClip suono)
    {
        Play(suono, 1f, 0.2f, 1f, 0, false, false);
    }

    /// <summary>
    /// Ritorna se il canale sta giocando una musica
    /// </summary>
    public bool IsChannelPlaying(int canaleDaControllare)
    {
        return canali[canaleDaControllare].isPlaying;
    }

    /// <summary>
    /// Plays clip in a loop on the last channel until StoppaAudio.
    /// </summary>
    public void RiproduciSuonoLoop(AudioClip clip)
    {
        AudioSource canale = canali[numeroCanali - 1];
        canale.clip = clip;
        canale.loop = true;
        canale.Play();
    }

    /// <summary>
    /// Stops every channel, the loop included.
    /// </summary>
    public void StoppaAudio()
    {
        foreach (AudioSource canale in canali)
            canale.Stop();
    }

    /// <summary>
    /// Starts a scene's source from silence and brings it up to full volume over tempo seconds,
    /// a step every passo seconds.
    /// </summary>
    public void FadeIn(AudioSource source, float tempo, float passo)
    {
        source.volume = 0f;
        source.Play();
        StartCoroutine(Dissolvenza(source, 1f, tempo, passo, false));
    }

    /// <summary>
    /// Brings a scene's source down to silence over tempo seconds, a step every passo seconds, then
    /// stops it.
    /// </summary>
    public void FadeOut(AudioSource source, float tempo, float passo)
    {
        StartCoroutine(Dissolvenza(source, 0f, tempo, passo, true));
    }

    private System.Collections.IEnumerator Dissolvenza(AudioSource source, float volumeFinale, float tempo, float passo, bool ferma)
    {
        float volumeIniziale = source.volume;
        for (float trascorso = passo; trascorso < tempo; trascorso += passo)
        {
            source.volume = Mathf.Lerp(volumeIniziale, volumeFinale, trascorso / tempo);
            yield return new WaitForSeconds(passo);
        }
        source.volume = volumeFinale;
        if (ferma)
            source.Stop();
    }
}
