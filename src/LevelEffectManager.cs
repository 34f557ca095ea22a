/*
 * Plays a level's visual and sound feedback. Its public methods mostly start a coroutine. The
 * coroutine spawns an effect from a named particle pool and tweens a card or ball along a curve
 * object. It then waits out the animation, detaches or stops the effect, and calls onDone. The
 * pool and the combo sound manager are looked up lazily on first use. Fire and ice balls share one
 * round-robin pick of flight curves.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class LevelEffectManager : MonoBehaviour
{
	private static LevelEffectManager instance;
	/// <summary>
	/// Starts at -1 so the first GetNextElementBallCurve call returns index 0.
	/// </summary>
	private int actualElementBallCurveIndex = -1;
	private ComboCardSoundManager ccsManager;
	
	/// <summary>
	/// Names the SpawnPool fetched from PoolManager.Pools. It is also passed to
	/// DespawnParticleSystemHierarchy for spawned hierarchies.
	/// </summary>
	public string particlesPoolName = "Particles";
	
	/// <summary>
	/// Selects the cartoon prefabs for the fire-ball flight and its impact.
	/// </summary>
	public bool cartoon;
	public Camera mainCamera;
	public Camera effectCamera;	
	public ParticleSystem cardClickEffect;
	public ParticleSystem cardTailEffect;
	public ParticleSystem magicCardTailEffect;
	public Transform fireCursorEffect;
	/// <summary>
	/// Set by ActivateFireCursor. DeactivateFireCursor reads it, so activation must come first.
	/// </summary>
	private Transform fireCursorEffectObject;
	public ParticleSystem fireClawEffect;
	public ParticleSystem iceClawEffect;
	public GameObject frenzyEffect;
	public ParticleSystem stompCardEffect;
	public ParticleSystem fireBallCardEffect;
	public ParticleSystem fireBallCardEffectCartoon;
	public ParticleSystem iceBallCardEffect;
	public Transform fireBallEffect;
	public Transform fireBallEffectCartoon;
	public Transform iceBallEffect;
	/// <summary>
	/// Start point for newly spawned wild and deck cards, and the launch point of every fire and
	/// ice ball.
	/// </summary>
	public Transform newCardSpawnPoint;
	public AbstractBCurve cardTakenBCurve;
	public AbstractBCurve wildCardTakenBCurve;
	public AbstractBCurve wildCardExecutedBCurve;
	public AbstractBCurve newWildCardSpawnedBCurve;
	public AbstractBCurve newDeckCardSpawnedBCurve;
	/// <summary>
	/// Cycled by GetNextElementBallCurve, so it must hold at least one curve before any ball is
	/// fired.
	/// </summary>
	public AbstractBCurve[] elementBallBCurves;
	public AbstractBCurve tableDealBCurve;
	public ParticleSystem diamondsTakenEffect;
	public ParticleSystem spadesTakenEffect;
	public ParticleSystem clubsTakenEffect;
	public ParticleSystem heartsTakenEffect;
	public ParticleSystem stoneDestroyEffect;
	public ParticleSystem bushDestroyEffect;
	public ParticleSystem thornsDestroyEffect;
	
	public static LevelEffectManager Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogWarning("Only one instance of LevelEffectManager is acceptable!");
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	/// <summary>
	/// Cached after the first GetComponent. TakeCardCoroutine calls PlayNext on it, so the
	/// component must sit on this GameObject.
	/// </summary>
	private ComboCardSoundManager CCSManager
	{
		get
		{
			if (ccsManager == null)
			{
				ccsManager = GetComponent<ComboCardSoundManager>();
			}
			return ccsManager;
		}
	}
	
	private SpawnPool particlesPool;
	/// <summary>
	/// Resolved by particlesPoolName on first access, so that pool must exist before the first
	/// effect is spawned.
	/// </summary>
	private SpawnPool ParticlesPool
	{
		get
		{
			if (particlesPool == null)
			{
				particlesPool = PoolManager.Pools[particlesPoolName];
			}
			return particlesPool;
		}
	}
	
	public void DealCard(Card card, CardPosition cardPosition)
	{
		
	}
	
	public void ExecuteWildCard(WildCard wCard, System.Action<WildCard> onDone = null)
	{
		StartCoroutine(ExecuteCardCoroutine(wildCardExecutedBCurve, wCard, 0.3f, onDone));
	}
	
	/// <summary>
	/// Special cards reuse the wild-card curve and its 0.35 s timing.
	/// </summary>
	public void TakeSpecialCard(Card card, System.Action onDone = null)
	{
		TakeWildCard(card, onDone);
	}
	
	public void TakeWildCard(Card card, System.Action onDone = null)
	{
		StartCoroutine(TakeCardCoroutine(wildCardTakenBCurve, card, 0.35f, onDone));
	}
	
	public void TakeCard(Card card, System.Action onDone = null)
	{
		StartCoroutine(TakeCardCoroutine(cardTakenBCurve, card, 0.35f, onDone));
	}
	
	/// <summary>
	/// Plays the next combo sound, then spawns a click burst and a tail parented to the card so it
	/// trails it. Next it pulls the card 0.5 forward on z, tweens it and turns it. The tween is
	/// 0.05 shorter than the wait: 0.35 gives a 0.30 tween inside a 0.35 wait. The tail is then
	/// moved under the pool group and stopped, so it no longer follows the card.
	/// </summary>
	private IEnumerator TakeCardCoroutine(AbstractBCurve curve, Card card, float duration, System.Action onDone = null)
	{
		CCSManager.PlayNext();
		ParticlesPool.Spawn(cardClickEffect, card.transform.position, Quaternion.identity);
		ParticleSystem ps = ParticlesPool.Spawn(cardTailEffect, card.transform.position, Quaternion.identity);
		ps.transform.parent = card.transform;
		card.transform.position = card.transform.position + new Vector3(0, 0, -0.5f);
		TweenBCurveObject(card.transform, curve, duration - 0.05f);
		card.TakenRotation();
		yield return new WaitForSeconds(duration);
		ps.transform.parent = ParticlesPool.group;
		ps.Stop();
		
		if (onDone != null)
		{
			onDone();
		}
	}
	
	/// <summary>
	/// Follows the take sequence without the click burst, sound or rotation: 0.3 gives a 0.25
	/// tween. onDone receives the wild card.
	/// </summary>
	private IEnumerator ExecuteCardCoroutine(AbstractBCurve curve, WildCard card, float duration, System.Action<WildCard> onDone = null)
	{
		ParticleSystem ps = ParticlesPool.Spawn(cardTailEffect, card.transform.position, Quaternion.identity);
		ps.transform.parent = card.transform;
		card.transform.position = card.transform.position + new Vector3(0, 0, -0.5f);
		TweenBCurveObject(card.transform, curve, duration - 0.05f);
		yield return new WaitForSeconds(duration);
		ps.transform.parent = ParticlesPool.group;
		ps.Stop();
		
		if (onDone != null)
		{
			onDone(card);
		}
	}
	
	public void DestroyStoneEffect(Transform card)
	{
		StartCoroutine(CardEnabledEffect(card, stoneDestroyEffect, 0, "Card_RemoveStone"));
	}
	
	public void DestroyBushEffect(Transform card)
	{
		StartCoroutine(CardEnabledEffect(card, bushDestroyEffect, 0, "Card_RemoveBush"));
	}
	
	public void DestroyThornsEffect(Transform card)
	{
		StartCoroutine(CardEnabledEffect(card, thornsDestroyEffect, 0, "Card_RemoveThorns"));
	}
	
	/// <summary>
	/// Spawns the prefab 0.1 forward of the card on z and plays the named sound. All three destroy
	/// callers pass a delay of 0.
	/// </summary>
	private IEnumerator CardEnabledEffect(Transform card, ParticleSystem prefab, float delay, string soundName)
	{
		yield return new WaitForSeconds(delay);
		ParticlesPool.Spawn(prefab, card.position + new Vector3(0, 0, -0.1f), Quaternion.identity);
		AudioController.Play(soundName);
	}
	
	public void ActivateFireCursor()
	{
		// Spawned without a position. The instance's FollowMouse component is given mainCamera and
		// a -0.5 z offset.
		fireCursorEffectObject = ParticlesPool.Spawn(fireCursorEffect);
		FollowMouse handler = fireCursorEffectObject.GetComponent<FollowMouse>();
		handler.mouseCamera = mainCamera;
		handler.offset = new Vector3(0, 0, -0.5f);
				
		DespawnParticleSystemHierarchy.Begin(fireCursorEffectObject.gameObject, particlesPoolName, false);
	}
	
	public void DeactivateFireCursor()
	{
		// Only stops the particle systems. The cursor object itself is not despawned here.
		StopAllParticleSystemInChildren(fireCursorEffectObject);
	}
	
	public void ShowFireClaw(Transform cardTr)
	{
		StartCoroutine(ShowFireClawCoroutine(cardTr));
	}
	
	/// <summary>
	/// The sound starts at once. The claw appears 0.2 s later, 0.5 forward of the card, mapped into
	/// effect-camera space.
	/// </summary>
	private IEnumerator ShowFireClawCoroutine(Transform cardTr)
	{
		AudioController.Play("FireClaw");
		yield return new WaitForSeconds(0.2f);
		Vector3 pos = GetEffectCameraPosition(cardTr.position + new Vector3(0, 0, -0.5f));
		ParticlesPool.Spawn(fireClawEffect, pos, Quaternion.identity);		
	}
	
	public void ShowIceClaw(Transform cardTr)
	{
		StartCoroutine(ShowIceClawCoroutine(cardTr));
	}
	
	private IEnumerator ShowIceClawCoroutine(Transform cardTr)
	{
		AudioController.Play("FireClaw");
		yield return new WaitForSeconds(0.2f);
		Vector3 pos = GetEffectCameraPosition(cardTr.position + new Vector3(0, 0, -0.5f));
		ParticlesPool.Spawn(iceClawEffect, pos, Quaternion.identity);		
	}	
	
	public void SpawnAndAddWildCard(Card card, System.Action<Card> onDone = null)
	{
		StartCoroutine(SpawnAndAddWildCardCoroutine(card, newWildCardSpawnedBCurve, 0.7f, onDone));
	}
	
	private IEnumerator SpawnAndAddWildCardCoroutine(Card card, AbstractBCurve curve, float duration, System.Action<Card> onDone = null)
	{
		// The tail spawns at the card's old position. Once parented, it is carried to the spawn
		// point with the card.
		ParticleSystem ps = ParticlesPool.Spawn(magicCardTailEffect, card.transform.position, Quaternion.identity);
		ps.transform.parent = card.transform;
		// Moving the card first makes TweenBCurveObject start the curve from the spawn point.
		card.transform.position = newCardSpawnPoint.position + new Vector3(0, 0, -0.5f);
		TweenBCurveObject(card.transform, curve, duration - 0.05f);
		card.TakenRotation();
		yield return new WaitForSeconds(duration);
		ps.transform.parent = ParticlesPool.group;
		ps.Stop();
		
		if (onDone != null)
		{
			onDone(card);
		}
	}
	
	public void SpawnAndAddDeckCard(Transform card, System.Action<Transform> onDone = null)
	{
		StartCoroutine(SpawnAndAddDeckCardCoroutine(card, newDeckCardSpawnedBCurve, 1f, onDone));
	}
	
	/// <summary>
	/// Same steps applied to a bare Transform with no rotation: a 1 s wait holds a 0.95 s tween.
	/// </summary>
	private IEnumerator SpawnAndAddDeckCardCoroutine(Transform card, AbstractBCurve curve, float duration, System.Action<Transform> onDone = null)
	{
		ParticleSystem ps = ParticlesPool.Spawn(magicCardTailEffect, card.position, Quaternion.identity);
		ps.transform.parent = card;
		card.position = newCardSpawnPoint.position + new Vector3(0, 0, -0.5f);
		TweenBCurveObject(card, curve, duration - 0.05f);
		yield return new WaitForSeconds(duration);
		ps.transform.parent = ParticlesPool.group;
		ps.Stop();
		
		if (onDone != null)
		{
			onDone(card);
		}
	}
	
	public void ShowFrenzy(System.Action onDone = null)
	{
		StartCoroutine(ShowFrenzyCoroutine(onDone));
	}
	
	private IEnumerator ShowFrenzyCoroutine(System.Action onDone = null)
	{
		AudioController.Play("DragonSpellsCommon");
		// Spawned at the card deck's position. After 2 s every particle system under it is
		// stopped, then onDone runs.
		Transform psTr = ParticlesPool.Spawn(frenzyEffect.transform, CardDeck.Instance.transform.position, Quaternion.identity);
		DespawnParticleSystemHierarchy.Begin(psTr.gameObject, particlesPoolName, false);
		
		yield return new WaitForSeconds(2);
		
		ParticleSystem[] partSystems = psTr.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in partSystems)
		{
			ps.Stop();
		}
		if (onDone != null)
		{
			onDone();
		}
	}
	
	public void ShowCardStomped(Transform cardTr)
	{
		// Raised 0.1 on y as well as 0.5 forward on z before mapping to the effect camera.
		Vector3 pos = GetEffectCameraPosition(cardTr.position + new Vector3(0, 0.1f, -0.5f));
		ParticlesPool.Spawn(stompCardEffect, pos, Quaternion.identity);
	}
	
	/// <summary>
	/// Three balls start together with zero delay, each on the next curve in rotation. From index
	/// -1 with three curves they take 0, 1 and 2. Only the last one carries onDone, so the callback
	/// runs once, about 1.5 s later.
	/// </summary>
	public void FireFireBall(Card target, System.Action<Card> onDone = null)
	{
		AudioController.Play("FireBreath");
		float duration = 1.5f;
		StartCoroutine(FireFireBallCoroutine(target, 
											 GetNextElementBallCurve(),
											 0,
											 duration));
		
		StartCoroutine(FireFireBallCoroutine(target, 
											 GetNextElementBallCurve(),
											 0,
											 duration));
		
		StartCoroutine(FireFireBallCoroutine(target, 
											 GetNextElementBallCurve(),
											 0,
											 duration,
											 onDone));
	}
	
	private IEnumerator FireFireBallCoroutine(Card target, AbstractBCurve curve, float delay, float duration, System.Action<Card> onDone = null)
	{
		yield return new WaitForSeconds(delay);
		Transform fireBallTr = ParticlesPool.Spawn(cartoon ? fireBallEffectCartoon : fireBallEffect);
		fireBallTr.position = newCardSpawnPoint.position;
		DespawnParticleSystemHierarchy.Begin(fireBallTr.gameObject, particlesPoolName, false);
		// P0 goes on the target while the animation curve maps progress 0 to 1 onto 1 to 0. The
		// curve is therefore sampled in the opposite direction to TweenBCurveObject, which puts P0
		// on the moving object.
		curve.P0.position = target.transform.position;
		TweenBCurve tweenBC = TweenBCurve.Begin(fireBallTr.gameObject, curve, duration - 0.05f);
		tweenBC.method = UITweener.Method.Linear;
		tweenBC.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 1), new Keyframe(1, 0) });
		yield return new WaitForSeconds(duration);
		// Stops emission after the flight. Return to the pool is left to
		// DespawnParticleSystemHierarchy.
		StopAllParticleSystemInChildren(fireBallTr);
		
		if (onDone != null)
		{
			onDone(target);
		}
	}
	
	public void FireBallCard(Card target)
	{
		AudioController.Play("CardExploded");
		ParticlesPool.Spawn(cartoon ? fireBallCardEffectCartoon : fireBallCardEffect, target.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);
	}
	
	/// <summary>
	/// Fires a single ball on the next curve in rotation. It uses a 1.5 s flight with a 1.45 s
	/// tween, and onDone gets the target.
	/// </summary>
	public void FireIceBall(Card target, System.Action<Card> onDone = null)
	{
		AudioController.Play("FireBreath");
		StartCoroutine(FireIceBallCoroutine(target, 
											GetNextElementBallCurve(),
											1.5f,
											onDone));
	}
	
	private IEnumerator FireIceBallCoroutine(Card target, AbstractBCurve curve, float duration, System.Action<Card> onDone = null)
	{		
		Transform iceBallTr = ParticlesPool.Spawn(iceBallEffect);
		iceBallTr.position = newCardSpawnPoint.position;
		DespawnParticleSystemHierarchy.Begin(iceBallTr.gameObject, particlesPoolName, false);
		curve.P0.position = target.transform.position;
		TweenBCurve tweenBC = TweenBCurve.Begin(iceBallTr.gameObject, curve, duration - 0.05f);
		tweenBC.method = UITweener.Method.Linear;
		tweenBC.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 1), new Keyframe(1, 0) });
		yield return new WaitForSeconds(duration);
		StopAllParticleSystemInChildren(iceBallTr);
		
		if (onDone != null)
		{
			onDone(target);
		}
	}
	
	public void IceBallCard(Card target)
	{
		AudioController.Play("CardExploded");
		ParticlesPool.Spawn(iceBallCardEffect, target.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);
	}	
	
	public void SpellButtonFilled_Clubs(Vector3 pos)
	{
		SpellButtonFilled(pos, clubsTakenEffect);
	}
	
	public void SpellButtonFilled_Spades(Vector3 pos)
	{
		SpellButtonFilled(pos, spadesTakenEffect);
	}
	
	public void SpellButtonFilled_Diamonds(Vector3 pos)
	{
		SpellButtonFilled(pos, diamondsTakenEffect);
	}
	
	public void SpellButtonFilled_Hearts(Vector3 pos)
	{
		SpellButtonFilled(pos, heartsTakenEffect);
	}
	
	/// <summary>
	/// Spawns the suit's effect at pos as given, with no effect-camera mapping.
	/// </summary>
	private void SpellButtonFilled(Vector3 pos, ParticleSystem pSystem)
	{
		ParticlesPool.Spawn(pSystem, pos, Quaternion.identity);
	}
	
	/// <summary>
	/// Puts the curve's P0 on the object's current position so the tween starts where the object
	/// is. Curves are reused across calls, so P0 holds the most recent caller's position.
	/// </summary>
	private void TweenBCurveObject(Transform target, AbstractBCurve curve, float duration)
	{
		curve.P0.position = target.position;
		TweenBCurve tweenBC = TweenBCurve.Begin(target.gameObject, curve, duration);
		tweenBC.method = UITweener.Method.Linear;
	}
	
	/// <summary>
	/// Projects a main-camera world point to the screen and back through effectCamera. The effect
	/// then covers the same screen spot, keeping the depth the main camera produced.
	/// </summary>
	private Vector3 GetEffectCameraPosition(Vector3 pos)
	{
		Vector3 screenPos = mainCamera.WorldToScreenPoint(pos);
		return effectCamera.ScreenToWorldPoint(screenPos);
	}
	
	private void StopAllParticleSystemInChildren(Transform target)
	{
		ParticleSystem[] partSystems = target.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in partSystems)
		{
			ps.Stop();
		}
	}
	
	/// <summary>
	/// Round robin: with 3 curves, successive calls return indices 0, 1, 2, 0 and so on.
	/// </summary>
	private AbstractBCurve GetNextElementBallCurve()
	{
		actualElementBallCurveIndex++;
		if (actualElementBallCurveIndex == elementBallBCurves.Length)
		{
			actualElementBallCurveIndex = 0;
		}
		
		return elementBallBCurves[actualElementBallCurveIndex];
	}
}
