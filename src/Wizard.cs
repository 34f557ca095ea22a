/*
 * Scene singleton that casts dragon spells on the card table. CastSpell sets IsCasting and
 * dispatches by spell type. Spells finish through TriggerSpellCast, which clears IsCasting, raises
 * SpellCast and posts a SpellCast notification, or through TriggerSpellCancelled, which clears
 * IsCasting and raises only SpellCancelled. Fire claw and fire breath subscribe to
 * SpellTargetTracker events while the tracker is active and unsubscribe on selection or cancel.
 * The other spells run timed coroutines over cards taken from CardTable, MasterLevelManager or the
 * Croupier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(SpellTargetTracker))]
public class Wizard : MonoBehaviour {

    /// <summary>
    /// Serialized per-spell data: progress sprite names, mana cost and color, and localization
    /// keys, looked up by GetSpellDefinitionBySpellType.
    /// </summary>
    [System.Serializable]
    public class SpellDefinition {
        public Player.SPELL_TYPE spellType = Player.SPELL_TYPE.NONE;
        public string spellProgressForegroundSpriteName = string.Empty;
        public string spellProgressBackgroundSpriteName = string.Empty;
        public int requireMana = 10;
        public CardDefinition.CARD_COLOR manaColor = CardDefinition.CARD_COLOR.NONE;
        public string spellNameKey = string.Empty;
        public string spellDescKey = string.Empty;
    }

    /// <summary>
    /// Both events fire after IsCasting has been cleared, so handlers see the wizard idle.
    /// </summary>
    public event System.Action SpellCast;
    public event System.Action SpellCancelled;

    private static Wizard instance;
    public static Wizard Instance {
        get {
            return instance;
        }
    }
    
    public SpellDefinition[] spellDefinitions;
    /// <summary>
    /// Upper bound for the random number of cards ice claw hits; with 3, it picks 1 to 3.
    /// </summary>
    public int iceClawMaxCards = 3;
    /// <summary>
    /// Number of cover cards that more scales adds to the deck, one every 0.1 seconds.
    /// </summary>
    public int moreScalesCount = 5;
    /// <summary>
    /// Share of face-down cards that stomp reveals, rounded to the nearest whole card.
    /// </summary>
    public float stompCardPerc = 0.35f;

    // Cached components
    private SpellTargetTracker targetTracker;
    private FireClaw fireClaw;
    private FireBreath fireBreath;
    
    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of Wizard is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    private void Start () {
        // Starts idle. IsCasting is otherwise set only by CastSpell and cleared by the two trigger
        // methods.
        IsCasting = false;
    }

    /// <summary>
    /// Linear search that returns the first definition of the given type, or null when none
    /// matches.
    /// </summary>
    public SpellDefinition GetSpellDefinitionBySpellType (Player.SPELL_TYPE type) {
        foreach (SpellDefinition definition in spellDefinitions) {
            if (definition.spellType == type) {
                return definition;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Component lookups are cached on first use. RequireComponent guarantees the tracker; the claw
    /// and breath are found on child objects.
    /// </summary>
    private SpellTargetTracker TargetTracker {
        get {
            if (targetTracker == null) {
                targetTracker = GetComponent<SpellTargetTracker>();
            }
            return targetTracker;
        }
    }

    private FireClaw FireClaw {
        get {
            if (fireClaw == null) {
                fireClaw = GetComponentInChildren<FireClaw>();
            }
            return fireClaw;
        }
    }

    private FireBreath FireBreath {
        get {
            if (fireBreath == null) {
                fireBreath = GetComponentInChildren<FireBreath>();
            }
            return fireBreath;
        }
    }

    public bool IsCasting {
        get;
        private set;
    }

    private void TriggerSpellCast () {
        IsCasting = false;
        if (SpellCast != null) {
            SpellCast();
        }

        NotificationCenter.DefaultCenter.PostNotification(gameObject, "SpellCast");
    }

    private void TriggerSpellCancelled () {
        IsCasting = false;
        if (SpellCancelled != null) {
            SpellCancelled();
        }
    }

    public void CastSpell (Player.SPELL_TYPE type) {
        // Set before dispatch, so it is already true while a spell waits for a target or a
        // coroutine.
        IsCasting = true;
        switch (type) {
            case Player.SPELL_TYPE.SPELL_1_A:
                CastFireClaw();
            break;

            case Player.SPELL_TYPE.SPELL_1_B:
                CastIceClaw();
            break;

            case Player.SPELL_TYPE.SPELL_2_A:
                CastWildScale();
                break;

            case Player.SPELL_TYPE.SPELL_2_B:
                CastMoreScales();
            break;

            case Player.SPELL_TYPE.SPELL_3_A:
                CastFrenzy();
            break;

            case Player.SPELL_TYPE.SPELL_3_B:
                CastStomp();
            break;

            case Player.SPELL_TYPE.SPELL_4_A:
                CastFireBreath();
            break;

            case Player.SPELL_TYPE.SPELL_4_B:
                CastIceBreath();
            break;

            default:
                Debug.LogError("Unknown Player.SPELL_TYPE: " + type);
            break;
        }
    }

    public int GetCurrentManaRequirement (SpellDefinition sDef) {
        // Example: requireMana 10 with a dragon boost multiplier of 0.75 gives floor(7.5) = 7.
        // Without the boost, the cost is requireMana unchanged.
        return Mathf.FloorToInt(sDef.requireMana * (EquipManager.Instance.CanApply_DragonBoost() ? EquipManager.Instance.dragonBoostMult : 1f));
    }

    private void CastFireClaw () {
        // Subscribes to the tracker, then activates tracking, the claw and the fire cursor. Both
        // outcomes below reverse all four steps.
        Register_FireClaw();
        TargetTracker.Active = true;
        FireClaw.Active = true;
        LevelEffectManager.Instance.ActivateFireCursor();
    }

    private void FireClaw_TargetSelected (Card target) {
        Unregister_FireClaw();
        TargetTracker.Active = false;
        FireClaw.Active = false;
        LevelEffectManager.Instance.DeactivateFireCursor();

        // An invalid position ends the spell as cancelled, with no smash.
        if (target.CardPosition.Valid) {
            StartCoroutine(FireClawCoroutine(target));
        } else {
            // We should never get here; just an extra check
            TriggerSpellCancelled();
        }
        
    }

    /// <summary>
    /// Plays the claw effect, waits half a second, then smashes the card and reports the cast.
    /// </summary>
    private IEnumerator FireClawCoroutine (Card target) {        
        LevelEffectManager.Instance.ShowFireClaw(target.transform);

        yield return new WaitForSeconds(0.5f);
        
        target.CardPosition.CardSmashed();
        
        TriggerSpellCast();
    }

    private void FireClaw_TrackingCancelled () {
        Unregister_FireClaw();
        TargetTracker.Active = false;
        FireClaw.Active = false;
        LevelEffectManager.Instance.DeactivateFireCursor();
        TriggerSpellCancelled();
    }

    private void Register_FireClaw() {
        TargetTracker.TargetSelected += FireClaw_TargetSelected;
        TargetTracker.TrackingCancelled += FireClaw_TrackingCancelled;
    }

    private void Unregister_FireClaw() {
        TargetTracker.TargetSelected -= FireClaw_TargetSelected;
        TargetTracker.TrackingCancelled -= FireClaw_TrackingCancelled;
    }
    
    private void CastIceClaw () {
        StartCoroutine(CastIceClawCoroutine());
    }

    private IEnumerator CastIceClawCoroutine () {
        // Smashes start 0.1 seconds apart and each lands 0.5 seconds after its effect. The final
        // 0.5-second wait comes after the last one lands, before the spell reports.
        List<CardPosition> cardsToSmack = GetCardPositionsToSmack();
        foreach (CardPosition cPos in cardsToSmack) {
            StartCoroutine(SmackOneCardWithIceClawCoroutine(cPos, 0.5f));
            yield return new WaitForSeconds(0.1f);
        }
        
        yield return new WaitForSeconds(0.5f);

        // An empty table means nothing was hit, so the spell counts as cancelled.
        if (cardsToSmack.Count > 0) {
            TriggerSpellCast();
        } else {
            TriggerSpellCancelled();
        }
    }

    private IEnumerator SmackOneCardWithIceClawCoroutine (CardPosition cPos, float delay) {
        LevelEffectManager.Instance.ShowIceClaw(cPos.Card.transform);
        yield return new WaitForSeconds(delay);

        cPos.CardSmashed();
    }

    private List<CardPosition> GetCardPositionsToSmack () {
        List<CardPosition> selectedCardPositions = new List<CardPosition>();
        List<CardPosition> avCardPos = CardTable.Instance.GetCurrentValidNormalHeads();
        
        // No cards available lol!
        if (avCardPos.Count == 0) {
            return selectedCardPositions;
        }
        
        // How many cards should be touched
        int howManyCardsToSmack = Random.Range(1, iceClawMaxCards + 1);        
        // Capped by the available heads: a roll of 3 with only 2 heads selects 2.
        int loopMax = Mathf.Min(howManyCardsToSmack, avCardPos.Count);        
        
        // Indices into avCardPos are drawn from a RandomDeck of the same size.
        BrivaVia.RandomDeck rndDeck = BrivaVia.RandomDeck.FromDeckSize(avCardPos.Count, true);
        for (int i = 0; i < loopMax; i++) {
            selectedCardPositions.Add(avCardPos[rndDeck.Next()]);
        }

        return selectedCardPositions;
    }

    private void CastWildScale () {
        AudioController.Play("DragonSpellsCommon");
        Card wCard = Croupier.Instance.GetNextWildCard();
        // The wild card is detached from any table position and parented to the inventory at unit
        // scale before the spawn effect runs.
        wCard.CardPosition = null;
        wCard.transform.parent = WildCardInventory.Instance.transform;
        wCard.transform.localScale = Vector3.one;

        LevelEffectManager.Instance.SpawnAndAddWildCard(wCard, AddWildScale);
    }

    private void AddWildScale (Card wCard) {
        // When the effect finishes, the animated card goes back to the Croupier and the inventory
        // collects a wild card of the same rank.
        Croupier.Instance.ReturnCard(wCard.transform);

        WildCardInventory.Instance.CollectWildCard(wCard.Definition.Rank);
        TriggerSpellCast();
    }

    private void CastMoreScales () {
        StartCoroutine(CastMoreScalesCoroutine());
    }

    /// <summary>
    /// Spawns moreScalesCount cover cards 0.1 seconds apart. Each card adds one to the deck count
    /// when its effect callback runs, and a final 0.5-second wait precedes the cast report.
    /// </summary>
    private IEnumerator CastMoreScalesCoroutine () {
        AudioController.Play("DragonSpellsCommon");
        for (int i = 0; i < moreScalesCount; i++) {
            SpawnDeckCard();

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.5f);

        TriggerSpellCast();
    }

    private void SpawnDeckCard () {
        // A cover card from the Croupier is parented to the deck at unit scale. The effect then
        // calls AddDeckCard, which returns the card to the Croupier.
        Transform card = Croupier.Instance.GetNextCoverCard();
        card.parent = CardDeck.Instance.transform;
        card.localScale = Vector3.one;

        LevelEffectManager.Instance.SpawnAndAddDeckCard(card, AddDeckCard);
    }

    private void AddDeckCard (Transform card) {        
        Croupier.Instance.ReturnCard(card);
        CardDeck.Instance.AddCardsCountInDeck(1);
    }

    private void CastFrenzy () {
        // Frenzy cannot start while a combo is already active, so the spell is cancelled instead.
        if (CardManager.Instance.ComboActive) {
            TriggerSpellCancelled();
            return;
        }  
        LevelEffectManager.Instance.ShowFrenzy(FrenzyShown);
    }

    private void FrenzyShown () {
        // Set only after the frenzy effect has been shown; then the cast is reported.
        CardManager.Instance.ComboNowUntilDeck = true;
        TriggerSpellCast();
    }

    private void CastStomp () {
        StartCoroutine(CastStompCoroutine());
    }

    private IEnumerator CastStompCoroutine () {
        AudioController.Play("FireClaw");
        yield return new WaitForSeconds(0.1f);

        CardTable.Instance.PlayStomp();
        
        yield return new WaitForSeconds(0.3f);

        // Candidates are valid positions that hold a face-down card.
        List<CardPosition> coveredCardPos = new List<CardPosition>();
        foreach (CardPosition cPos in MasterLevelManager.Instance.CardPositions) {
            if (cPos.Valid && cPos.Card != null && !cPos.Card.FacingPlayer) {
                coveredCardPos.Add(cPos);    
            }
        }
        
        // Example: 20 covered cards × 0.35 gives 7 reveals. With one covered card, 0.35 rounds to
        // 0 and the spell is cancelled.
        int cardsToReveal = Mathf.RoundToInt(coveredCardPos.Count * stompCardPerc);
        
        for (int i = 0; i < cardsToReveal; i++) {
            // Each pick is removed from the list, so no position is revealed twice and the range
            // shrinks with each loop.
            int rHit = Random.Range(0, coveredCardPos.Count);
            CardPosition stompedCardPos = coveredCardPos[rHit];
            coveredCardPos.Remove(stompedCardPos);
            
            stompedCardPos.RevealCard();
            LevelEffectManager.Instance.ShowCardStomped(stompedCardPos.transform);
        }

        if (cardsToReveal > 0) {
            TriggerSpellCast();
        } else {
            TriggerSpellCancelled();
        }
    }

    private void CastFireBreath () {
        // Same setup as fire claw, but the breath component is activated instead.
        Register_FireBreath();
        TargetTracker.Active = true;
        FireBreath.Active = true;     
        LevelEffectManager.Instance.ActivateFireCursor();   
    }

    private void Register_FireBreath () {
        TargetTracker.TargetSelected += FireBreath_TargetSelected;
        TargetTracker.TrackingCancelled += FireBreath_TrackingCancelled;
    }

    private void Unregister_FireBreath () {
        TargetTracker.TargetSelected -= FireBreath_TargetSelected;
        TargetTracker.TrackingCancelled -= FireBreath_TrackingCancelled;
    }

    private void FireBreath_TargetSelected (Card target) {
        // Runs as a coroutine so the breath stays active for 0.3 seconds after the fireball is
        // launched.
        StartCoroutine(FireBreath_TargetSelectedCoroutine(target));
    }

    private IEnumerator FireBreath_TargetSelectedCoroutine (Card target) {
        Unregister_FireBreath();
        TargetTracker.Active = false;
        
        LevelEffectManager.Instance.DeactivateFireCursor();

        // On a valid target, the fireball effect calls FireBreathAfterFireBall when it is done.
        // The cast is reported only at the end of that chain.
        if (target.CardPosition.Valid) {
            LevelEffectManager.Instance.FireFireBall(target, FireBreathAfterFireBall);
            yield return new WaitForSeconds(0.3f);
            FireBreath.Active = false;

        } else {
            FireBreath.Active = false;
            TriggerSpellCancelled();
        }
    }

    /// <summary>
    /// Callback from the fireball effect. It runs as a coroutine so the chain can wait between
    /// cards.
    /// </summary>
    private void FireBreathAfterFireBall (Card target) {
        StartCoroutine(FireBreathAfterFireBallCoroutine(target));
    }

    private IEnumerator FireBreathAfterFireBallCoroutine (Card target) {
        // Burns along a chain of cards: smash the card, then move to its first successor. It stops
        // at a tail, or when the next card's position is special or wild. Each step waits 0.2
        // seconds after the burn effect.
        do {
            LevelEffectManager.Instance.FireBallCard(target);
            yield return new WaitForSeconds(0.2f);
            target.CardPosition.CardSmashed();

            if (!target.CardPosition.IsTail) {
                target = target.CardPosition.successors[0].Card;
                if (target.CardPosition.IsSpecial ||
                    target.CardPosition.isWild) {
                    target = null;
                }
            } else {
                target = null;
            }
        } while (target != null);

        TriggerSpellCast();
    }

    /// <summary>
    /// Unsubscribes and clears the tracker, breath and cursor before reporting the cancel.
    /// </summary>
    private void FireBreath_TrackingCancelled () {      
        Unregister_FireBreath();
        TargetTracker.Active = false;
        FireBreath.Active = false;      
        LevelEffectManager.Instance.DeactivateFireCursor();
        TriggerSpellCancelled();
    }

    private void CastIceBreath () {
        StartCoroutine(CastIceBreathCoroutine());
    }

    private IEnumerator CastIceBreathCoroutine () {
        // Every current valid head gets an ice ball, 0.1 seconds apart. A 2-second wait follows
        // the last launch, before the result is reported.
        int cardTargeted = 0;

         foreach (CardPosition cPos in CardTable.Instance.GetCurrentValidNormalHeads()) {
            LevelEffectManager.Instance.FireIceBall(cPos.Card, CardIceBalled);
            cardTargeted++;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(2.0f);

        // No heads means no target, so the spell counts as cancelled.
        if (cardTargeted > 0) {
            TriggerSpellCast();
        } else {
            TriggerSpellCancelled();
        }
    }

    /// <summary>
    /// Callback from the ice ball effect: shows the hit, waits 0.2 seconds, then smashes the card.
    /// </summary>
    private void CardIceBalled (Card card) {
        StartCoroutine(CardIceBalledCoroutine(card));
    }

    private IEnumerator CardIceBalledCoroutine (Card card) {
        LevelEffectManager.Instance.IceBallCard(card);
        yield return new WaitForSeconds(0.2f);
        card.CardPosition.CardSmashed();
    }

}
