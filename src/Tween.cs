/*
 * Runs one tween. Chainable Set methods store options and return the same instance. Inizializza
 * captures start values lazily the first time Update or Play runs. Each frame, Update waits out
 * delay, adds the frame delta from GetDeltaTime to the elapsed time, divides by tempo, and eases
 * that ratio through curvaAnimazione or the lorrariaTween smooth curve. It then switches on
 * tipoTween to write a transform, alphas or colours on an ElementoGrafico and its children, a
 * shader float, an audio volume or a typed callback. When raw progress reaches 1, Completato runs
 * and the tween either cancels itself or resets its timers and plays again. Nothing happens while
 * lorrariaTween is null, and start values are read only once, so SetFrom calls must come before
 * the first Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class Tween {
	/// <summary>
	/// Selects the branch taken in Inizializza, Update, Completato and Cancellato. Default has no
	/// branch anywhere, so only time and the generic callbacks advance for it. ValoreVector2,
	/// ValoreVector3, Salto, Audio and DelayedCall have no case in Inizializza and use their fields
	/// exactly as set.
	/// </summary>
	public enum TipoTween {
		Default,
		Muovi,
		Scala,
		Ruota,
		ValoreFloat,
		Alfa,
		DelayedCall,
		Punch,
		Colore,
		ValoreVector3,
		ValoreVector2,
		Salto,
		Audio
	}

	public int												id;
	public TipoTween 										tipoTween;
	public GameObject    									gameObject;
	public Transform     									transform;
	/// <summary>
	/// Duration on the clock chosen by GetDeltaTime. Progress is elapsed / tempo. With tempo 0, the
	/// first frame with a positive delta gives infinity, which counts as finished.
	/// </summary>
	public float         									tempo;
	public float     										tempoCreazione;
	public CurvaBezier										curvaBezierMovimento;
	public bool           									muoviX;
	public bool          									muoviY;
	public bool           									muoviZ;
	/// <summary>
	/// Iniziale is the start, Tweening is the value computed this frame, and DaRaggiungere is the
	/// target. Muovi, Scala, ValoreVector3 and Salto share these three fields.
	/// </summary>
	public Vector3        									valoreVector3Iniziale;
	public Vector3        									valoreVector3Tweening;
	public Vector3        									valoreVector3DaRaggiungere;
	public Vector2        									valoreVector2Iniziale;
	public Vector2        									valoreVector2Tweening;
	public Vector2        									valoreVector2DaRaggiungere;
	public float             								valoreFloatIniziale;
	public float             								valoreFloatTweening;
	public float             								valoreFloatDaRaggiungere;
	/// <summary>
	/// One entry per alpha slot of elementoGrafico, filled from GetAlphas or from the particle
	/// system. The Children jagged arrays hold one such list per entry of
	/// listaElementiGraficiChildren, at the same index.
	/// </summary>
	public float[]             								listaValoriFloatIniziali;
	public float[]             								listaValoriFloatTweening;
	public float[][]            							listaValoriFloatInizialiChildren;
	public float[][]           								listaValoriFloatTweeningChildren;
	public Quaternion     									valoreQuaternioneIniziale;
	public Quaternion     									valoreQuaternioneTweening;
	public Quaternion     									valoreQuaternioneDaRaggiungere;
	public Color          									valoreColoreIniziale;
	public Color          									valoreColoreTweening;
	public Color          									valoreColoreDaRaggiungere;
	/// <summary>
	/// Per-slot colours for elementoGrafico. Each slot is lerped separately toward the one target
	/// colour. The Children arrays line up by index with listaElementiGraficiChildren.
	/// </summary>
	public Color[]          								listaValoriColoriIniziali;
	public Color[]         					 				listaValoriColoriTweening;
	public Color[][]          				  				listaValoriColoriInizialiChildren;
	public Color[][]          				  				listaValoriColoriTweeningChildren;
	/// <summary>
	/// Dereferenced without a null check by the Alfa, Punch and Colore branches, so those types
	/// need it set before the first Update.
	/// </summary>
	public ElementoGrafico 									elementoGrafico;
	public Material        									myMaterial;
	public string          									nomeProprietaColore;
	public ElementoGrafico[]            					listaElementiGraficiChildren;
	public AudioSource			     						audioSource;
	public Action			     							delayedCall;
	/// <summary>
	/// In the shown code this is read only by the Audio branch, where it stops the automatic
	/// Cancella at the end.
	/// </summary>
	public bool	             								nonCancellabile;
	/// <summary>
	/// When false, a finished tween resets its elapsed and delay timers and plays the same range
	/// again. It does not capture new start values and does not fire OnStart again.
	/// </summary>
	public bool	 	 			    							eliminaOnComplete;
	/// <summary>
	/// Seconds on the GetDeltaTime clock that must pass before elapsed time starts to count.
	/// </summary>
	public float			     							delay;
	/// <summary>
	/// When null, Update eases with lorrariaTween.curvaAnimazioneSmooth instead.
	/// </summary>
	public AnimationCurve    								curvaAnimazione;
	public bool				 			    					usaUnscaledTimeScale;
	public Action           	    							eventoOnStart;
	public Action        	    	    							eventoOnComplete;
	public Action         	   			    					eventoOnUpdate;
	/// <summary>
	/// Each typed callback is invoked only by its matching branch: Float by ValoreFloat, Vector2 by
	/// ValoreVector2, Vector3 by ValoreVector3.
	/// </summary>
	public Action<float>      			  				  				eventoOnUpdateFloat;
	public Action<Vector2>    			  				  				eventoOnUpdateVector2;
	public Action<Vector3>    			  				  				eventoOnUpdateVector3;
	public Action<Color> 	    		  				  				eventoOnUpdateColor;
	public Action        	    	    							eventoOnCancel;
	/// <summary>
	/// Only changes which delta GetDeltaTime returns: the fixed-step value or the per-frame value.
	/// </summary>
	public bool 		   	    	    							runOnFixedUpdate;
	public bool  	   	    	    	    							cancellaTweenDelloStessoTipo;
	public bool		     	    	    							localCoordinate;
	public bool 		     	    	    							isAdditivo;
	public bool 		     	    	    							ignoraSeIsTweening;
	public TipoTween		     	    	    							tipoTweenDaControllare;
	public bool								usaSharedMaterial;
	/// <summary>
	/// Alfa and Colore also drive the ElementoGrafico components found below this transform, but
	/// only when this is set and the transform has a parent.
	/// </summary>
	public bool								agisceSuiChildren;
//Variabili private
	private Material[]				    listaMaterialiSulRenderer;
	/// <summary>
	/// One material array per child. It is indexed like listaElementiGraficiChildren, and each
	/// entry may be null.
	/// </summary>
	private Material[][]				listaMaterialiSulRendererChildren;
	/// <summary>
	/// Bounds the loops over listaMaterialiSulRenderer. Colore overwrites it once per child while
	/// gathering, but the final assignment from this object's own materials replaces those values.
	/// </summary>
	private int					    numeroMaterialiPresentiSulRenderer;
	/// <summary>
	/// Lets an explicit start of zero, identity or clear be told apart from the default field
	/// value, which Inizializza replaces with the current state.
	/// </summary>
	private bool 					    hasSetFrom;
	/// <summary>
	/// Both timers grow by GetDeltaTime. They go back to 0 when a finished tween replays.
	/// </summary>
	private float					    delayTrascorso;
	private float					    tempoTrascorso;
	/// <summary>
	/// Holds the raw elapsed/tempo ratio first, then the eased value for the rest of Update.
	/// Completato reads the eased value.
	/// </summary>
	public float  				    percentualeProgresso;
	/// <summary>
	/// Set by Cancella. Once set, Update skips the completion block, so OnComplete cannot fire
	/// afterwards.
	/// </summary>
	public bool      			    prontoPerEssereEliminato;
	private float				    fixedDeltaTime;
	private float				    deltaTime;
	/// <summary>
	/// Guards eventoOnStart so it fires once. Timer resets on replay leave it set.
	/// </summary>
	private bool				    eventoOnStartInvocato;
	/// <summary>
	/// Update returns immediately while this is null, and isPlaying reports false.
	/// </summary>
	private LorrariaTween					lorrariaTween;
	private bool						isChildren;
//Variabili pubbliche
	public bool	inizializzato;
	public bool inPausa;
	public bool completato;
//Proprietà
	public bool isPlaying => !inPausa && lorrariaTween != null && !completato;
//Metodi
	//======================================== - Reset - ========================================
	public void Reset() {
		// Clearing inizializzato makes the next Update capture start values again. Timers,
		// hasSetFrom and captured child lists are left as they are.
		inizializzato 						= false;
		completato   						= false;
	}
	//======================================== - SetCurvaAnimazione - ========================================
	public Tween SetCurvaAnimazione(AnimationCurve curvaAnimazione) {
		// Every setter returns this so calls can chain. Update reads most of these fields each
		// frame, so changing the curve mid-run takes effect on the next frame.
		this.curvaAnimazione = curvaAnimazione;

		return this;
	}
	//======================================== - SetCurvaAnimazione - ========================================
	public Tween SetCurvaAnimazione(TipoCurvaAnimazione tipoCurvaAnimazione) {
		curvaAnimazione = CurvaAnimazione.TipoCurva(tipoCurvaAnimazione);

		return this;
	}
	//======================================== - SetRunOnFixedUpdate - ========================================
	public Tween SetRunOnFixedUpdate(bool valore = true) {
		runOnFixedUpdate = valore;

		return this;
	}
	//======================================== - SetOnStart - ========================================
	public Tween SetOnStart(Action eventoOnStart) {
		// With a zero duration the callback runs at once, and is marked run so Update doesn't run
		// it again.
		this.eventoOnStart = eventoOnStart;

		// Only the tempo already set at the time of this call is checked. If tempo is nonzero
		// here, the callback fires on the first frame after the delay instead.
		if (tempo == 0) {
			eventoOnStart?.Invoke();

			eventoOnStartInvocato = true;
		}
			
		return this;
	}
	//======================================== - SetOnComplete - ========================================
	public Tween SetOnComplete(Action eventoOnComplete) {
		this.eventoOnComplete = eventoOnComplete;

		return this;
	}
	//======================================== - SetOnCancel - ========================================
	public Tween SetOnCancel(Action eventoOnCancel) {
		this.eventoOnCancel = eventoOnCancel;

		return this;
	}
	//======================================== - SetDelay - ========================================
	public Tween SetDelay(float delay) {
		// The delay is counted in whole frames and the overshoot is dropped. Example: with delay
		// 0.5 and frames of 0.2, delayTrascorso goes 0.2, 0.4, 0.6, and elapsed time first grows
		// on the fourth frame, losing 0.1.
		this.delay = delay;
		
		return this;
	}
	//======================================== - SetIgnoreTimeScale - ========================================
	public Tween SetIgnoreTimeScale(bool ignoraTimeScale = true) {
		// Unscaled time keeps the tween moving when Time.timeScale is 0, for example while a game
		// is paused.
		usaUnscaledTimeScale = ignoraTimeScale;
		
		return this;
	}
	//======================================== - SetOnUpdate - ========================================
	public Tween SetOnUpdate(Action eventoOnUpdate) {
		this.eventoOnUpdate = eventoOnUpdate;
		
		return this;
	}
	//======================================== - SetOnUpdate - ========================================
	public Tween SetOnUpdate(Action<float> eventoOnUpdate) {
		eventoOnUpdateFloat = eventoOnUpdate;
		
		return this;
	}
	//======================================== - SetOnUpdate - ========================================
	public Tween SetOnUpdate(Action<Vector3> eventoOnUpdate) {
		eventoOnUpdateVector3 = eventoOnUpdate;
		
		return this;
	}
	//======================================== - SetOnUpdate - ========================================
	public Tween SetOnUpdate(Action<Vector2> eventoOnUpdate) {
		eventoOnUpdateVector2 = eventoOnUpdate;
		
		return this;
	}
	//======================================== - SetOnUpdate - ========================================
	public Tween SetOnUpdate(Action<Color> eventoOnUpdate) {
		eventoOnUpdateColor = eventoOnUpdate;
		
		return this;
	}
	//======================================== - SetCancellaTweenSimili - ========================================
	public Tween SetCancellaTweenSimili(bool cancella = true) {
		cancellaTweenDelloStessoTipo = cancella;

		return this;
	}
	//======================================== - SetFrom - ========================================
	public Tween SetFrom(float valoreFloatIniziale) {
		// Only Muovi, Scala, Ruota and Colore check hasSetFrom. ValoreFloat, Audio and the vector
		// value types use their start fields directly either way.
		this.valoreFloatIniziale	= valoreFloatIniziale;
		hasSetFrom 					= true;

		return this;
	}
	//======================================== - SetFrom - ========================================
	public Tween SetFrom(Vector3 valoreVector3Iniziale) {
		// Calling SetFrom(Vector3.zero) makes zero the real start. Leaving the field at zero
		// without SetFrom means "take the current transform value".
		this.valoreVector3Iniziale	= valoreVector3Iniziale;
		hasSetFrom 					= true;

		return this;
	}
	//======================================== - SetFrom - ========================================
	public Tween SetFrom(Quaternion valoreQuaternioneIniziale) {
		this.valoreQuaternioneIniziale	= valoreQuaternioneIniziale;
		hasSetFrom 						= true;

		return this;
	}
	//======================================== - SetFrom - ========================================
	public Tween SetFrom(Color valoreColoreIniziale) {
		this.valoreColoreIniziale	= valoreColoreIniziale;
		hasSetFrom 					= true;

		return this;
	}
	//======================================== - SetLocalCoordinate - ========================================
	public Tween SetLocalCoordinate(bool localCoordinate = true) {
		this.localCoordinate = localCoordinate;

		return this;
	}
	//======================================== - SetAdditivo - ========================================
	public Tween SetAdditivo(bool isAdditivo = true) {
		this.isAdditivo = isAdditivo;

		return this;
	}
	//======================================== - SetIgnoraSeIsTweening - ========================================
	public Tween SetIgnoraSeIsTweening(TipoTween tipoTweenDaControllare = TipoTween.Default, bool ignora = true) {
		ignoraSeIsTweening 		= ignora;
		this.tipoTweenDaControllare = tipoTweenDaControllare;

		return this;
	}
	//======================================== - SetNonCancellabile - ========================================
	public Tween SetNonCancellabile(bool nonCancellabile = true) {
		this.nonCancellabile = nonCancellabile;

		return this;
	}
	//======================================== - SetSharedMaterial - ========================================
	public Tween SetSharedMaterial(bool cambiaShaderMaterial = true) {
		// Punch forces this to true during initialization, whatever was set here.
		usaSharedMaterial = cambiaShaderMaterial;

		return this;
	}
	//======================================== - SetAgisceSuiChildren - ========================================
	public Tween SetAgisceSuiChildren(bool agisceSuiChildren = true) {
		this.agisceSuiChildren = agisceSuiChildren;

		return this;
	}
	//======================================== - SetIniziaInPausa - ========================================
	public Tween SetIniziaInPausa(bool inPausa = true) {
		// inPausa feeds isPlaying. Inside Update, only the Punch branch reads it.
		this.inPausa = inPausa;

		return this;
	}
	//======================================== - SetNonEliminareOnComplete - ========================================
	public Tween SetNonEliminareOnComplete(bool eliminaOnComplete = false) {
		// Calling with no argument stores false, which makes the tween replay after it completes
		// instead of cancelling itself.
		this.eliminaOnComplete = eliminaOnComplete;

		return this;
	}
	//======================================== - GetDeltaTime - ========================================
	private float GetDeltaTime() {
		float result;

		// Four clocks are possible: fixed or per-frame, each scaled or unscaled.
		if (runOnFixedUpdate) {
			result = (usaUnscaledTimeScale) ? Time.fixedUnscaledDeltaTime : Time.fixedDeltaTime;
		} else {
			result = (usaUnscaledTimeScale) ? Time.unscaledDeltaTime : Time.deltaTime;
		}	

		return result;
	}
	//======================================== - Inizializza - ========================================
	private void Inizializza() {
		// Only a parented object gathers its child elements for alpha and colour tweens.
		isChildren = (transform.parent != null);

		// Runs once per run, ending with inizializzato = true for every type, including types with
		// no case here.
		switch (tipoTween) {
			case TipoTween.Muovi: {
				if (localCoordinate) {
					// A zero vector not given by SetFrom is treated as "no start value given", so
					// the tween gets the current position instead.
					if (!hasSetFrom && valoreVector3Iniziale == Vector3.zero)
						valoreVector3Iniziale = transform.localPosition;
				} else {
					if (!hasSetFrom && valoreVector3Iniziale == Vector3.zero) {
						// In world space the start is the world position, child or not, as Update
						// writes the tween to transform.position.
						valoreVector3Iniziale = transform.position;
					}
				}
				
				// The current value starts at the start, so code that reads it before the first
				// lerp sees the start position.
				valoreVector3Tweening = valoreVector3Iniziale;

				// The Bézier curve gets its Aggiorna call once here, before Update samples
				// GetPosizione from it each frame.
				if (curvaBezierMovimento != null)
					curvaBezierMovimento.Aggiorna();
				
			}
			break;
			case TipoTween.Scala: {
				// As with moves, a zero vector not given by SetFrom means "take the current local
				// scale".
				if (!hasSetFrom && valoreVector3Iniziale == Vector3.zero)
					valoreVector3Iniziale = transform.localScale;
				
				valoreVector3Tweening = valoreVector3Iniziale;
			}
			break;
			case TipoTween.Ruota: {
				if (localCoordinate) {
					// Identity not given by SetFrom means "no start rotation given", so it is
					// replaced by the current rotation.
					if (!hasSetFrom && valoreQuaternioneIniziale == Quaternion.identity)
						valoreQuaternioneIniziale = transform.localRotation;
				} else {
					if (!hasSetFrom && valoreQuaternioneIniziale == Quaternion.identity)
						valoreQuaternioneIniziale = transform.rotation;
				}
				
				valoreQuaternioneTweening = valoreQuaternioneIniziale;
			}
			break;
			case TipoTween.ValoreFloat: {
				// Child arrays are cleared first so that a second initialization after Reset does
				// not reuse lists from an earlier run.
				listaValoriFloatInizialiChildren	= null;
				listaValoriFloatTweeningChildren	= null;
				
				valoreFloatTweening = valoreFloatIniziale;
			}
			break;
			case TipoTween.Alfa: {
				listaValoriFloatInizialiChildren	= null;
				listaValoriFloatTweeningChildren	= null;
				
				// GetComponentsInChildren(true) also returns inactive objects and the component on
				// this object itself. That is why the arrays have one slot fewer and this tween's
				// own element is skipped.
				if (agisceSuiChildren && isChildren) {
					ElementoGrafico[] listaElementiGraficiFigli = transform.GetComponentsInChildren<ElementoGrafico>(true);
					bool haCiclatoQuelloCorrente = false;

					if (listaElementiGraficiFigli != null) {
						if (listaElementiGraficiFigli.Length > 1) {
							listaElementiGraficiChildren	 	= new ElementoGrafico[listaElementiGraficiFigli.Length - 1];
							listaValoriFloatInizialiChildren 	= new float[listaElementiGraficiFigli.Length - 1][];
							listaValoriFloatTweeningChildren 	= new float[listaElementiGraficiFigli.Length - 1][];

							for (int i = 0; i < listaElementiGraficiFigli.Length; i++) {
								ElementoGrafico elementoGraficoChildren = listaElementiGraficiFigli[i];
								
								if (!haCiclatoQuelloCorrente && elementoGraficoChildren == elementoGrafico) {
									haCiclatoQuelloCorrente = true;
									
									continue;
								} else {
									// Indices after the skipped own element move down by one.
									// Example: four results with the own element at position 1
									// store positions 0, 2 and 3 into slots 0, 1 and 2. If only
									// the own element is found, the arrays stay null.
									int index = !haCiclatoQuelloCorrente ? i : i - 1;

									listaElementiGraficiChildren[index]				= elementoGraficoChildren;
									
									// The start and current lists come from separate calls because
									// Update writes into the current list each frame while still
									// reading the start list.
									if (elementoGraficoChildren.appartieneAUnParticleEmitter) {
										listaValoriFloatInizialiChildren[index] = elementoGraficoChildren.particleSystem.SaveColor();
										listaValoriFloatTweeningChildren[index] = elementoGraficoChildren.particleSystem.SaveColor();
									} else {
										listaValoriFloatInizialiChildren[index] = elementoGraficoChildren.GetAlphas();
										listaValoriFloatTweeningChildren[index] = elementoGraficoChildren.GetAlphas();
									}
								}
							}
						}
					}
				}
				
				if (elementoGrafico.appartieneAUnParticleEmitter) {
					listaValoriFloatIniziali = elementoGrafico.particleSystem.SaveColor();
					listaValoriFloatTweening = elementoGrafico.particleSystem.SaveColor();
				} else {
					listaValoriFloatIniziali = elementoGrafico.GetAlphas();
					listaValoriFloatTweening = elementoGrafico.GetAlphas();
				}
			}
			break;
			case TipoTween.Punch: {
				// Punch caches this object's materials and their count once. A null material list
				// leaves the count at 0.
				usaSharedMaterial = true;

				listaMaterialiSulRenderer = elementoGrafico.GetMaterials();

				if (listaMaterialiSulRenderer != null)
					numeroMaterialiPresentiSulRenderer = listaMaterialiSulRenderer.Length;
				else
					numeroMaterialiPresentiSulRenderer = 0;
			}
			break;
			case TipoTween.Colore: {
				listaValoriColoriInizialiChildren	= null;	
				listaValoriColoriTweeningChildren	= null;	

				// Colore gathers children the same way as Alfa, and also stores each child's own
				// material array.
				if (agisceSuiChildren && isChildren) {
					ElementoGrafico[] listaElementiGraficiFigli = transform.GetComponentsInChildren<ElementoGrafico>(true);
					bool haCiclatoQuelloCorrente = false;

					if (listaElementiGraficiFigli != null) {
						if (listaElementiGraficiFigli.Length > 1) {
							listaElementiGraficiChildren		 = new ElementoGrafico[listaElementiGraficiFigli.Length - 1];
							listaValoriColoriInizialiChildren 	= new Color[listaElementiGraficiFigli.Length - 1][];
							listaValoriColoriTweeningChildren 	= new Color[listaElementiGraficiFigli.Length - 1][];
							listaMaterialiSulRendererChildren 	= new Material[listaElementiGraficiFigli.Length - 1][];

							for (int i = 0; i < listaElementiGraficiFigli.Length; i++) {
								ElementoGrafico elementoGraficoChildren = listaElementiGraficiFigli[i];
								
								if (!haCiclatoQuelloCorrente && elementoGraficoChildren == elementoGrafico) {
									haCiclatoQuelloCorrente = true;
									
									continue;
								} else {
									int index = !haCiclatoQuelloCorrente ? i : i - 1;

									listaElementiGraficiChildren[index]				= elementoGraficoChildren;

									// A clear colour not given by SetFrom means "no start colour
									// given", so each child starts from its own current colours.
									if (!hasSetFrom && valoreColoreIniziale == Color.clear)
										listaValoriColoriInizialiChildren[index] = elementoGraficoChildren.GetColori();
									else
										listaValoriColoriInizialiChildren[index] = elementoGraficoChildren.GetListaValoriColoreFillate(valoreColoreIniziale);
									
									// The current colours start from the child's actual colours.
									// The first Update overwrites them by lerping from the start
									// list.
									listaValoriColoriTweeningChildren[index]	= elementoGraficoChildren.GetColori();
								
									listaMaterialiSulRendererChildren[index]	= elementoGraficoChildren.GetMaterials();

									numeroMaterialiPresentiSulRenderer			= listaMaterialiSulRendererChildren[index] != null ? listaMaterialiSulRendererChildren[index].Length : 0;
								}
							}
						}
					}
				}

				// Without SetFrom or a non-clear start colour, each slot starts from its current
				// colour. Otherwise every slot starts from the given colour.
				if (!hasSetFrom && valoreColoreIniziale == Color.clear)
					listaValoriColoriIniziali = elementoGrafico.GetColori();
				else
					listaValoriColoriIniziali = elementoGrafico.GetListaValoriColoreFillate(valoreColoreIniziale);
				
				listaValoriColoriTweening	= elementoGrafico.GetColori();
				
				listaMaterialiSulRenderer	= elementoGrafico.GetMaterials();

				numeroMaterialiPresentiSulRenderer = listaMaterialiSulRenderer != null ? listaMaterialiSulRenderer.Length : 0;
			}
			break;
		}
		
		inizializzato = true;
	}
	//======================================== - GetPercentualeProgresso - ========================================
	public float GetPercentualeProgresso() {
		// The ratio is not clamped. Example: with tempo 2 and 2.1 elapsed, this gives 1.05.
		return tempoTrascorso / tempo;
	}
	//======================================== - Update - ========================================
	public void Update() {
		// Nothing advances, not even the delay, while the tween is not attached.
		if (lorrariaTween == null)
			return;
		
		// Unity's == null is also true for a destroyed object. In that case the tween cancels
		// itself, which fires eventoOnCancel.
		if (gameObject == null) {
			Cancella();

			return;
		}
		
		if (!inizializzato)
			Inizializza();

		fixedDeltaTime = Time.fixedDeltaTime;
		deltaTime      = Time.deltaTime;
		
		// During the delay nothing is applied and no callbacks fire.
		if (delayTrascorso < delay) {
			delayTrascorso += GetDeltaTime();
			
			return;
		}

		tempoTrascorso += GetDeltaTime();

		// OnStart fires on the first frame after the delay. Initialization is checked again right
		// after it, so a callback that calls Reset gets fresh start values in the same frame.
		if (!eventoOnStartInvocato) {
			eventoOnStart?.Invoke();

			eventoOnStartInvocato = true;

			if (!inizializzato)
				Inizializza();
		}
		
		percentualeProgresso = GetPercentualeProgresso();
		// The tween ends when its time is up, whatever value the curve gives then.
		bool terminato = percentualeProgresso >= 1f;

		// DelayedCall keeps the raw ratio because it only tests whether time is up.
		if (tipoTween != TipoTween.DelayedCall) {
			if (curvaAnimazione != null)
				percentualeProgresso = curvaAnimazione.Evaluate(percentualeProgresso);
			else
				percentualeProgresso = lorrariaTween.curvaAnimazioneSmooth.Evaluate(percentualeProgresso);
		}
		
		switch (tipoTween) {
			case TipoTween.Muovi: {
				// A Bézier path replaces the straight lerp. The eased ratio is passed as the curve
				// parameter.
				if (curvaBezierMovimento != null)
					valoreVector3Tweening = curvaBezierMovimento.GetPosizione(percentualeProgresso);
				else
					valoreVector3Tweening = Vector3.LerpUnclamped(valoreVector3Iniziale, valoreVector3DaRaggiungere, percentualeProgresso);

				// When the time is up the stored value snaps to the target, undoing any overshoot
				// from the unclamped lerp.
				if (terminato)
					valoreVector3Tweening = valoreVector3DaRaggiungere;

				// The full vector is written first. Each flagged axis is then written again from
				// the same tweened vector.
				if (localCoordinate)
					transform.localPosition = valoreVector3Tweening;
				else
					transform.position 		= valoreVector3Tweening;

				if (localCoordinate) {
					if (muoviX)
						transform.localPosition = new Vector3(valoreVector3Tweening.x, transform.localPosition.y, transform.localPosition.z);

					if (muoviY)
						transform.localPosition = new Vector3(transform.localPosition.x, valoreVector3Tweening.y, transform.localPosition.z);

					if (muoviZ)
						transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, valoreVector3Tweening.z);
				} else {
					if (muoviX)
						transform.position = new Vector3(valoreVector3Tweening.x, transform.position.y, transform.position.z);

					if (muoviY)
						transform.position = new Vector3(transform.position.x, valoreVector3Tweening.y, transform.position.z);

					if (muoviZ)
						transform.position = new Vector3(transform.position.x, transform.position.y, valoreVector3Tweening.z);
				}
			}
			break;
			case TipoTween.Scala: {
				// LerpUnclamped lets curves that leave 0..1 overshoot the scale until the final
				// frame snaps it to the target.
				valoreVector3Tweening = Vector3.LerpUnclamped(valoreVector3Iniziale, valoreVector3DaRaggiungere, percentualeProgresso);
				
				if (terminato)
					valoreVector3Tweening = valoreVector3DaRaggiungere;

				transform.localScale    = valoreVector3Tweening;
			}
			break;
			case TipoTween.Ruota: {
				// Rotations are interpolated component-wise and normalized, and snap to the exact
				// target when time is up.
				valoreQuaternioneTweening = Quaternion.LerpUnclamped(valoreQuaternioneIniziale,
																      valoreQuaternioneDaRaggiungere,
																      percentualeProgresso);
				
				if (terminato)
					valoreQuaternioneTweening = valoreQuaternioneDaRaggiungere;

				if (localCoordinate)
					transform.localRotation = valoreQuaternioneTweening;
				else
					transform.rotation      = valoreQuaternioneTweening;
			}
			break;
			case TipoTween.ValoreFloat: {
				// Mathf.Lerp clamps its factor to 0..1, so an eased value of 1.1 gives exactly the
				// target here.
				valoreFloatTweening = Mathf.Lerp(valoreFloatIniziale, valoreFloatDaRaggiungere, percentualeProgresso);

				eventoOnUpdateFloat?.Invoke(valoreFloatTweening);
			}
			break;
			case TipoTween.Alfa: {
				// Every alpha slot moves from its own start toward the single target. Example:
				// starts [1, 0.5], target 0, eased 0.5 give [0.5, 0.25].
				if (elementoGrafico.appartieneAUnParticleEmitter) {
					for (int i = 0; i < listaValoriFloatTweening.Length; i++)
						listaValoriFloatTweening[i] = Mathf.Lerp(listaValoriFloatIniziali[i], valoreFloatDaRaggiungere, percentualeProgresso);

					elementoGrafico.particleSystem.SetColor(listaValoriFloatTweening);
				} else {
					for (int i = 0; i < listaValoriFloatTweening.Length; i++)
						listaValoriFloatTweening[i] = Mathf.Lerp(listaValoriFloatIniziali[i], valoreFloatDaRaggiungere, percentualeProgresso);
					
					elementoGrafico.SetListaValoriColore(listaValoriFloatTweening);
				}
				
				if (listaElementiGraficiChildren != null) {
					int numeroElementiGrafici = listaElementiGraficiChildren.Length;

					if (listaValoriFloatTweeningChildren == null) {
						listaValoriFloatTweeningChildren	 	= new float[numeroElementiGrafici][];
						listaValoriFloatInizialiChildren 	= new float[numeroElementiGrafici][];
						listaValoriFloatTweeningChildren 	= new float[numeroElementiGrafici][];
					}

					for (int i = 0; i < numeroElementiGrafici; i++) {
						// Children whose lists were not captured are skipped instead of being
						// lerped.
						if (listaValoriFloatInizialiChildren[i] == null || listaValoriFloatTweeningChildren[i] == null)
							continue;

						for (int j = 0; j < listaValoriFloatTweeningChildren[i].Length; j++)
							listaValoriFloatTweeningChildren[i][j] = Mathf.Lerp(listaValoriFloatInizialiChildren[i][j], valoreFloatDaRaggiungere, percentualeProgresso);
					}

					// Values are written only after all children have been computed.
					for (int i = 0; i < numeroElementiGrafici; i++) {
						ElementoGrafico elementoGraficoChildren = listaElementiGraficiChildren[i];

						if (elementoGraficoChildren.appartieneAUnParticleEmitter)
							elementoGraficoChildren.particleSystem.SetColor(listaValoriFloatTweeningChildren[i]);
						else
							elementoGraficoChildren.SetListaValoriColore(listaValoriFloatTweeningChildren[i]);
					}
				}
			}
			break;
			case TipoTween.DelayedCall: {
				// Fires on each frame where raw progress is at least 1. Cancella clears
				// delayedCall, so a cancelled call stays silent.
				if (percentualeProgresso >= 1f)  
					delayedCall?.Invoke();
			}
			break;
			case TipoTween.Punch: {
				if (listaMaterialiSulRenderer == null) {
					if (!inPausa || Time.timeScale == 0)
						percentualeProgresso += Time.unscaledDeltaTime;
				} else {
					// The shader damage value falls from 1 toward 0 as eased progress rises.
					// Materials are written only when the first cached slot is not null.
					if (listaMaterialiSulRenderer[0] != null) {
						for (int i = 0; i < numeroMaterialiPresentiSulRenderer; i++) {
							Material materialeMultiplo = listaMaterialiSulRenderer[i];

							if (materialeMultiplo == null)
								continue;
							
							materialeMultiplo.SetFloat(ElementoGrafico.shaderDamageAmount, 1 - percentualeProgresso);
						}
					}
				}
				
				// On the final frame, every cached non-null material gets the value 2.
				if (percentualeProgresso >= 1f) {
					if (listaMaterialiSulRenderer != null) {
						for (int i = 0; i < numeroMaterialiPresentiSulRenderer; i++) {
							Material materialeMultiplo = listaMaterialiSulRenderer[i];

							if (materialeMultiplo == null)
								continue;
							
							materialeMultiplo.SetFloat(ElementoGrafico.shaderDamageAmount, 2);
						}
					}
				}
			}
			break;
			case TipoTween.Colore: {
				// Each colour slot lerps from its start toward valoreColoreDaRaggiungere, and the
				// result is written to the property named by ProprietaColore for that slot.
				// Example: start (1,0,0,1), target (0,0,1,1), eased 0.25 gives (0.75,0,0.25,1).
				// The lerp is unclamped, so curves above 1 overshoot.
				if (listaMaterialiSulRenderer != null) {
					for (int j = 0; j < numeroMaterialiPresentiSulRenderer; j++) {
						Material materialeMultiplo = listaMaterialiSulRenderer[j];
						
						if (materialeMultiplo == null)
							continue;
						
						for (int i = 0; i < listaValoriColoriTweening.Length; i++)
							listaValoriColoriTweening[i] = Color.LerpUnclamped(listaValoriColoriIniziali[i],
																				valoreColoreDaRaggiungere,
																				percentualeProgresso);

						for (int i = 0; i < listaValoriColoriTweening.Length; i++) 
							materialeMultiplo.SetColor(ProprietaColore(i), listaValoriColoriTweening[i]);
					}
				}
				
				if (listaElementiGraficiChildren != null) {
					int numeroElementiGrafici = listaElementiGraficiChildren.Length;

					if (listaValoriColoriTweeningChildren == null) {
						listaValoriColoriInizialiChildren 	= new Color[numeroElementiGrafici][];
						listaValoriColoriTweeningChildren 	= new Color[numeroElementiGrafici][];
						listaMaterialiSulRendererChildren 	= new Material[numeroElementiGrafici][];
					}

					// Children follow the same rule as the own element, each slot from its own
					// start colour toward the shared target.
					for (int i = 0; i < numeroElementiGrafici; i++) {
						for (int j = 0; j < listaValoriColoriTweeningChildren[i].Length; j++) {
							listaValoriColoriTweeningChildren[i][j] = Color.LerpUnclamped(listaValoriColoriInizialiChildren[i][j],
																							valoreColoreDaRaggiungere,
																							percentualeProgresso);
						}
					}
				
					// Children with no material array are skipped. Each of a child's materials
					// receives all of that child's slot colours.
					for (int i = 0; i < numeroElementiGrafici; i++) {
						Material[] materialiPerRenderer 	= listaMaterialiSulRendererChildren[i];
						
						if (materialiPerRenderer == null)
							continue;

						int numeroMaterialiPresentiSulRendererChildren = materialiPerRenderer.Length;
						
						for (int j = 0; j < numeroMaterialiPresentiSulRendererChildren; j++) {
							Material materialeMultiplo = materialiPerRenderer[j];
							
							if (materialeMultiplo == null)
								continue;
							
							for (int k = 0; k < listaValoriColoriTweeningChildren[i].Length; k++)
								materialeMultiplo.SetColor(ProprietaColore(k), listaValoriColoriTweeningChildren[i][k]);
						}
					}
				}
			}
			break;
			
			case TipoTween.ValoreVector2: {
				// Unclamped, so the callback can receive values past the target when the curve
				// overshoots.
				valoreVector2Tweening = Vector2.LerpUnclamped(valoreVector2Iniziale, valoreVector2DaRaggiungere, percentualeProgresso);

				eventoOnUpdateVector2?.Invoke(valoreVector2Tweening);
			}
			break;
			case TipoTween.ValoreVector3: {
				valoreVector3Tweening = Vector3.LerpUnclamped(valoreVector3Iniziale, valoreVector3DaRaggiungere, percentualeProgresso);

				eventoOnUpdateVector3?.Invoke(valoreVector3Tweening);
			}
			break;
			case TipoTween.Salto: {
				// The x scale becomes the sign of the start x, and y and z become 1. Example: a
				// start x of -3 gives scale (-1, 1, 1). This branch stores the interpolated vector
				// but writes only the scale.
				transform.localScale = new Vector3(valoreVector3Iniziale.x / Mathf.Abs(valoreVector3Iniziale.x), 1f, 1f);
				
				valoreVector3Tweening = Vector3.LerpUnclamped(valoreVector3Iniziale, valoreVector3DaRaggiungere, percentualeProgresso);
				
				if (terminato)
					valoreVector3Tweening = valoreVector3DaRaggiungere;
			}
			break;
			case TipoTween.Audio: {
				// Volume uses clamped Mathf.Lerp between the float start and target. At the end,
				// unless nonCancellabile, Cancella runs first, so eventoOnCancel fires and the
				// completion block below is skipped.
				bool turno = terminato;
				
				audioSource.volume = Mathf.Lerp(valoreFloatIniziale, valoreFloatDaRaggiungere, percentualeProgresso);
				
				if (turno && !nonCancellabile)
					Cancella();
			}
			break;
		}
		
		// The generic update callback fires after the type-specific work, on every frame past the
		// delay.
		eventoOnUpdate?.Invoke();

		// Runs once per run. With eliminaOnComplete, OnComplete is followed by Cancella, which
		// also fires eventoOnCancel. Otherwise the timers reset, and the next frame counts the
		// delay again before replaying.
		if (!prontoPerEssereEliminato && terminato) {
			Completato();

			if (eliminaOnComplete) {
				Cancella();
			} else {
				completato 	= false;
				delayTrascorso = 0;
				tempoTrascorso = 0;
			}
		}
	}
	//======================================== - Play - ========================================
	private Tween Play() {	
		// Only ensures start values have been captured. Timing still advances only through Update.
		if (!inizializzato)
			Inizializza();

		return this;
	}
	//======================================== - Pausa - ========================================
	public void Pausa() {
		// Only sets the flag that isPlaying reads.
		inPausa = true;
	}
	//======================================== - Riprendi - ========================================
	public void Riprendi() {
		inPausa = false;
	}
	//======================================== - PlayTween - ========================================
	public void PlayTween() {
		Riprendi();
	}
	//======================================== - Cancella - ========================================
	public void Cancella(bool chiamaEventoOnCancel = true) {
		// Marks the tween for removal. Unless told not to, it fires eventoOnCancel. Clearing
		// delayedCall stops a pending DelayedCall from firing on a later Update.
		prontoPerEssereEliminato = true;
		
		if (chiamaEventoOnCancel)
			eventoOnCancel?.Invoke();
		
		delayedCall = null;
	}
	//======================================== - Completato - ========================================
	private void Completato() {	
		Action eventoOnCompleteCopia     = this.eventoOnComplete;
		completato                       = true;
		this.eventoOnComplete            = eventoOnCompleteCopia;
		eventoOnCompleteCopia            = null;
		
		// OnComplete fires before Colore and Alfa write their last computed values again below.
		eventoOnComplete?.Invoke();
		
		switch(tipoTween) {
			case TipoTween.Colore: {
				// Any exception from this object's own material loop, such as a null material
				// list, is swallowed, so the children below still get their colours.
				try {
					for (int i = 0; i < listaMaterialiSulRenderer.Length; i++) {
						Material materialeMultiplo = listaMaterialiSulRenderer[i];
						
						if (materialeMultiplo == null)
							continue;

						for (int j = 0; j < listaValoriColoriTweening.Length; j++)
							materialeMultiplo.SetColor(ProprietaColore(j), listaValoriColoriTweening[j]);
					}
				} catch (Exception e) { }
				
				if (listaElementiGraficiChildren != null) {
					for (int i = 0; i < listaElementiGraficiChildren.Length; i++) {
						Material[] materialiPerRenderer = listaMaterialiSulRendererChildren[i];
						
						if (materialiPerRenderer == null)
							continue;
						
						for (int j = 0; j < materialiPerRenderer.Length; j++) {
							Material materialeMultiplo = materialiPerRenderer[j];
							
							if (materialeMultiplo == null)
								continue;
							
							for (int k = 0; k < listaValoriColoriTweeningChildren[i].Length; k++)
								materialeMultiplo.SetColor(ProprietaColore(k), listaValoriColoriTweeningChildren[i][k]);
						}
					}
				}
			}
			break;
			case TipoTween.Alfa: {
				// Alpha slots are lerped again with the eased progress that Update left in
				// percentualeProgresso, and then applied.
				if (elementoGrafico.appartieneAUnParticleEmitter) {
					if (listaValoriFloatTweening != null) {
						for (int i = 0; i < listaValoriFloatTweening.Length; i++)
							listaValoriFloatTweening[i] = Mathf.Lerp(listaValoriFloatIniziali[i], valoreFloatDaRaggiungere, percentualeProgresso);

						elementoGrafico.particleSystem.SetColor(listaValoriFloatTweening);
					}
				} else {
					if (listaValoriFloatTweening != null) {
						for (int i = 0; i < listaValoriFloatTweening.Length; i++)
							listaValoriFloatTweening[i] = Mathf.Lerp(listaValoriFloatIniziali[i], valoreFloatDaRaggiungere, percentualeProgresso);
						
						elementoGrafico.SetListaValoriColore(listaValoriFloatTweening);
					}
				}
				
				if (listaElementiGraficiChildren != null) {
					for (int i = 0; i < listaElementiGraficiChildren.Length; i++) {
						ElementoGrafico elementoGraficoChildren = listaElementiGraficiChildren[i];

						if (elementoGraficoChildren.appartieneAUnParticleEmitter)
							elementoGraficoChildren.particleSystem.SetColor(listaValoriFloatTweeningChildren[i]);
						else
							elementoGraficoChildren.SetListaValoriColore(listaValoriFloatTweeningChildren[i]);
					}
				}
			}
			break;
		}
	}
	//======================================== - Cancellato - ========================================
	private void Cancellato() {	
		// Writes the colours or alphas last computed by Update back onto this element and its
		// children. Nothing is recomputed here.
		switch (tipoTween) {
			case TipoTween.Colore: {
				try {
					for (int i = 0; i < listaMaterialiSulRenderer.Length; i++) {
						Material materialeMultiplo = listaMaterialiSulRenderer[i];
						
						if (materialeMultiplo == null)
							continue;
						
						for (int j = 0; j < listaValoriColoriTweening.Length; j++)
							materialeMultiplo.SetColor(ProprietaColore(j), listaValoriColoriTweening[j]);
					}
				} catch (Exception e) { }
				
				if (listaElementiGraficiChildren != null) {
					for (int i = 0; i < listaElementiGraficiChildren.Length; i++) {
						Material[] materialiPerRenderer = listaMaterialiSulRendererChildren[i];
						
						if (materialiPerRenderer == null)
							continue;
						
						for (int j = 0; j < materialiPerRenderer.Length; j++) {
							Material materialeMultiplo = materialiPerRenderer[j];
							
							if (materialeMultiplo == null)
								continue;
							
							for (int k = 0; k < listaValoriColoriTweeningChildren[i].Length; k++)
								materialeMultiplo.SetColor(ProprietaColore(k), listaValoriColoriTweeningChildren[i][k]);
						}
					}
				}
			}
			break;
			case TipoTween.Alfa: {
				if (elementoGrafico.appartieneAUnParticleEmitter)
					elementoGrafico.particleSystem.SetColor(listaValoriFloatTweening);
				else
					elementoGrafico.SetListaValoriColore(listaValoriFloatTweening);

				if (listaElementiGraficiChildren != null) {
					for (int i = 0; i < listaElementiGraficiChildren.Length; i++) {
						ElementoGrafico elementoGraficoChildren = listaElementiGraficiChildren[i];

						for (int j = 0; j < listaValoriFloatTweeningChildren[i].Length; j++) {
							if (elementoGraficoChildren.appartieneAUnParticleEmitter)
								elementoGraficoChildren.particleSystem.SetColor(listaValoriFloatTweeningChildren[i]);
							else
								elementoGraficoChildren.SetListaValoriColore(listaValoriFloatTweeningChildren[i]);
						}
					}
				}
			}
			break;
		}
	}
	//======================================== - RimuoviTweenUguali - ========================================
	private void RimuoviTweenUguali() {
		// Cancels every other tween that Tween.GetTween returns for this transform, if it has the
		// same type and a live gameObject. Each cancelled tween fires its own eventoOnCancel.
		if (cancellaTweenDelloStessoTipo) {
			Tween[] listaTween = Tween.GetTween(transform);
			
			for (int i = 0; i < listaTween.Length; i++) {
				Tween tweenDaConsiderare = listaTween[i];
				
				if (tweenDaConsiderare != this && tweenDaConsiderare.gameObject != null && tweenDaConsiderare.tipoTween == tipoTween)
					tweenDaConsiderare.Cancella();
			}
		}
	}
	//======================================== - Stampa - ========================================
	public void Stampa() {
		// Logs only for Muovi and ValoreFloat. The other types print nothing.
		switch (tipoTween) {
			case TipoTween.Muovi: {
				Debug.Log("TWEEN: Muovi - " + transform.gameObject.name);
			}
			break;
			case TipoTween.ValoreFloat: {
				Debug.Log("TWEEN: ValoreFloat - " + transform.gameObject.name);
			}
			break;
		}
	}
}
