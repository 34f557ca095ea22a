// Scene "MasterLevel" (loaded additively by LoadingLevel): the level's table, deck, foundation, effects,
// spells, undo, wild cards, summary, tutorials and cheats, wired as the editor had them. The level's
// widgets sit under its main camera, which Play switches on.
using UnityEngine;

public static class MasterLevelScene
{
    /// <summary>
    /// Indexed by rank minus one: rank 1 is "A", 11 is "J" and 13 is "K".
    /// </summary>
    static readonly string[] RankNames = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
    /// <summary>
    /// The colour given to the wild and special cards, which belong to no suit.
    /// </summary>
    const CardDefinition.CARD_COLOR None = CardDefinition.CARD_COLOR.NONE;

    public static void Register()
    {
        Engine.RegisterScene("MasterLevel", Build);
    }

    static void Build()
    {
        // Every level widget below is parented to this camera. The host's SeenByCamera hides
        // anything under a disabled Camera from both tap and screen, so none of these widgets
        // answers while the camera is off.
        GameObject cam = SceneKit.Obj("MainCamera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<LoadedCamera>();
        // The effect camera has no children here. BuildEffects hands its Camera to the effect
        // manager alongside the main one.
        GameObject effectCam = SceneKit.Obj("EffectCamera");
        effectCam.AddComponent<Camera>();
        effectCam.AddComponent<LoadedCamera>();

        MasterLevelManager manager = SceneKit.Add<MasterLevelManager>("MasterLevelManager");
        GameObject m = manager.gameObject;
        m.AddComponent<ContentLoader>();
        // Menu sends MenuTapped to the manager. The panel built next asks whether to leave, and
        // its Continue and BackToMenu buttons send to that same object.
        SceneKit.Button("Menu", cam, m, "MenuTapped");
        manager.mmReallyPanel = SceneKit.Obj("MMReallyPanel", cam);
        SceneKit.Label("LeaveQuestion", manager.mmReallyPanel, "Leave the level?");
        SceneKit.Button("Continue", manager.mmReallyPanel, m, "ContinuePlaying");
        SceneKit.Button("BackToMenu", manager.mmReallyPanel, m, "BackToMenu");
        // Modal runs after the panel's children exist and moves the panel to z -0.1. With the
        // camera at the origin as built here, the host's CoveredBy then blocks a tap on anything
        // at z 0, such as the deck. The panel's own buttons are at -0.1 as well, and -0.1 is not
        // less than -0.1, so they are not covered.
        SceneKit.Modal(manager.mmReallyPanel, -0.1f);
        // Built, made modal, then switched off so that it starts hidden.
        manager.mmReallyPanel.SetActive(false);

        // Finish is on while the deck is empty, and off again once the level has ended.
        UIButton finish = SceneKit.Button("Finish", cam, m, "EndLevel").GetComponent<UIButton>();
        // Finish starts off. Each SwitchButton call puts a trigger and its action on a child of
        // the Finish object.
        finish.isEnabled = false;
        SwitchButton<SAS_Trigger_DeckEmpty>("FinishOnDeckEmpty", finish, true);
        // This uses the same trigger class as FinishOnDeckEmpty, flipped to fire when the deck
        // holds cards again, and with shouldEnable false.
        SAS_Trigger_DeckEmpty refilled = SwitchButton<SAS_Trigger_DeckEmpty>("FinishOffDeckRefilled", finish, false);
        refilled.onDeckEmpty = false;
        refilled.onDeckNonEmpty = true;
        // Fires at the level's end instead of its start, switching Finish off.
        SAS_Trigger_LevelStartsEnds ended = SwitchButton<SAS_Trigger_LevelStartsEnds>("FinishOffLevelEnded", finish, false);
        ended.onLevelStart = false;
        ended.onLevelEnd = true;

        CardTable table = SceneKit.Add<CardTable>("CardTable", cam);
        table.stompAnimation = table.gameObject.AddComponent<Animation>();
        // Stomp moves the table's localPosition.y: 0 at 0 s, down to -0.05 at 0.1 s, up to 0.05 at
        // 0.2 s, and back to 0 at 0.3 s.
        table.stompAnimation.clip = Clip(table.stompAnimation, "Stomp", "localPosition.y", 0f, 0f, 0.1f, -0.05f, 0.2f, 0.05f, 0.3f, 0f);

        // There are 52 suited definitions and 13 wild ones, one wild card per rank.
        CardDefinition[] wildDefinitions = new CardDefinition[13];
        CardDefinition[] definitions = new CardDefinition[52];
        for (int rank = 1; rank <= 13; rank++)
        {
            // A suited card goes to index colour * 13 + rank - 1 and is named by its rank name
            // plus the letter of "HDCS" at its colour index. For example, rank 12 with colour 2
            // goes to index 37 as "QC", and the wild card of rank 1 is "WA".
            wildDefinitions[rank - 1] = Definition(rank, None, "W" + RankNames[rank - 1]);
            for (int color = 0; color < 4; color++)
                definitions[color * 13 + rank - 1] = Definition(rank, (CardDefinition.CARD_COLOR)color, RankNames[rank - 1] + "HDCS"[color]);
        }
        Croupier croupier = SceneKit.Add<Croupier>("Croupier");
        // The card and foundation prefabs come from SceneKit.Asset, so they are built once and
        // reused across level loads.
        croupier.cardPrefab = SceneKit.Asset("Card", CardPrefab);
        croupier.foundationCardPrefab = SceneKit.Asset("Foundation", FoundationCardPrefab);
        croupier.cardDefinitions = definitions;
        croupier.wildCardDefinitions = wildDefinitions;
        // Hammer, sword and shield cards carry rank 0 and no colour, and are told apart only by
        // face name.
        croupier.hammerCardDefinition = Definition(0, None, "Hammer");
        croupier.swordCardDefinition = Definition(0, None, "Sword");
        croupier.shieldCardDefinition = Definition(0, None, "Shield");

        GameObject deck = SceneKit.Obj("Deck", cam);
        deck.tag = "CardDeck";
        // The bottom row is the deck at x -0.3, the foundation at 0 and the wild cards at 0.3, all
        // at y -0.6. BuildEffects repeats the foundation's (0, -0.6, 0) as a literal, so moving
        // the foundation means changing both places.
        deck.transform.localPosition = new Vector3(-0.3f, -0.6f, 0f);
        deck.AddComponent<Collider>();
        CardDeck cardDeck = deck.AddComponent<CardDeck>();
        // Five face-down sprites, DeckCard1 to DeckCard5, each showing the cover sprite.
        cardDeck.deckCards = new UISprite[5];
        for (int i = 0; i < cardDeck.deckCards.Length; i++)
            cardDeck.deckCards[i] = SceneKit.Sprite("DeckCard" + (i + 1), deck, "Cards_Cover");
        SceneKit.Add<FoundationCardPosition>("FoundationPosition", cam).transform.localPosition = new Vector3(0f, -0.6f, 0f);

        WildCardInventory wildCards = SceneKit.Add<WildCardInventory>("WildCards", cam);
        wildCards.transform.localPosition = new Vector3(0.3f, -0.6f, 0f);
        wildCards.wildCardPrefab = SceneKit.Asset("WildCard", WildCardPrefab);

        // This runs after the deck and wild cards are placed, because the flight curves read their
        // positions.
        BuildEffects(cam, effectCam, deck, wildCards.gameObject);
        BuildSpells(cam);

        SceneKit.Add<Inventory>("Inventory");
        UndoManager undo = SceneKit.Add<UndoManager>("UndoManager");
        // Undo targets the UndoManager and starts disabled, and the UndoButton component sits on
        // the button itself.
        GameObject undoButton = SceneKit.Button("Undo", cam, undo.gameObject, "Undo", true);
        undoButton.GetComponent<UIImageButton>().isEnabled = false;
        undoButton.AddComponent<UndoButton>();
        SceneKit.Add<CardManager>("CardManager");
        SceneKit.Add<BottomPanelDirector>("BottomPanelDirector");

        BuildSummary(cam);
        SceneKit.Add<LevelBackground>("LevelBackground", cam).gameObject.AddComponent<UITexture>();
        SceneKit.Label("StageName", cam, string.Empty).gameObject.AddComponent<LevelStageName>();
        BuildTutorials(cam);
        BuildCheats(cam);
    }

    static CardDefinition Definition(int rank, CardDefinition.CARD_COLOR color, string face)
    {
        return new CardDefinition { rank = rank, color = color, faceSpriteName = face };
    }

    #region cards

    // The card itself never turns: it holds the collider and the obstruction sprite in front, while its
    // "CardFace" child flips between the face and the back behind it.
    static Transform CardPrefab()
    {
        GameObject go = SceneKit.Prefab("Card");
        go.AddComponent<Collider>();
        Card card = go.AddComponent<Card>();
        card.obstructionSprite = go.AddComponent<UISprite>();
        card.obstructionSprite.enabled = false;
        GameObject face = SceneKit.Obj("CardFace", go);
        card.faceSprite = face.AddComponent<UISprite>();
        card.coverSprite = Back("CardBack", face);
        CardAnimator animator = go.AddComponent<CardAnimator>();
        // The Animation sits on CardFace, and Clip binds its curves to the Animation's own object.
        // Both clips therefore turn the face while the root, with its collider, stays put.
        animator.anim = face.AddComponent<Animation>();
        // FaceFlip takes y from 180 at 0 s to 0 at 0.3 s, turning the face toward the camera.
        // TakenRotation makes one full turn about z over 0.35 s.
        animator.faceFlip = Clip(animator.anim, "FaceFlip", "localEulerAngles.y", 0f, 180f, 0.3f, 0f);
        animator.takenRotation = Clip(animator.anim, "TakenRotation", "localEulerAngles.z", 0f, 0f, 0.35f, 360f);
        return go.transform;
    }

    static Transform FoundationCardPrefab()
    {
        GameObject go = SceneKit.Prefab("Foundation");
        // A foundation card has no collider, so it takes no taps. Its Animation is on the root, so
        // DrawCard turns the whole card from y 180 to 0 over 0.3 s.
        FoundationCard card = go.AddComponent<FoundationCard>();
        card.faceSprite = go.AddComponent<UISprite>();
        card.coverSprite = Back("FoundationBack", go);
        FoundationCardAnimator animator = go.AddComponent<FoundationCardAnimator>();
        animator.anim = go.AddComponent<Animation>();
        animator.drawCard = Clip(animator.anim, "DrawCard", "localEulerAngles.y", 0f, 180f, 0.3f, 0f);
        return go.transform;
    }

    static GameObject WildCardPrefab()
    {
        GameObject go = SceneKit.Prefab("WildCard");
        // Wild cards take taps but have no animator.
        go.AddComponent<Collider>();
        WildCard card = go.AddComponent<WildCard>();
        card.faceSprite = go.AddComponent<UISprite>();
        card.coverSprite = Back("WildCardBack", go);
        return go;
    }

    // A card's back faces the other way than its face.
    static UISprite Back(string name, GameObject card)
    {
        UISprite back = SceneKit.Add<UISprite>(name, card);
        // With the face at y 0, the back's y is 180, and the host's FacesCamera computes cos 0
        // times cos 180, which is -1, so screen skips the back. When the face turns to y 180, the
        // back comes round to 0 and is listed.
        back.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        return back;
    }

    // A clip added to anim, animating one transform property of anim's object through (time, value) keys.
    static AnimationClip Clip(Animation anim, string name, string property, params float[] keys)
    {
        // Keys come in (time, value) pairs. Stomp's eight numbers give four frames, and an odd
        // last number is dropped by the integer division.
        Keyframe[] frames = new Keyframe[keys.Length / 2];
        for (int i = 0; i < frames.Length; i++)
            frames[i] = new Keyframe(keys[2 * i], keys[2 * i + 1]);
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        // An empty path binds the curve to the Animation's own object, and the property string
        // names a Transform field on that object.
        clip.SetCurve(string.Empty, typeof(Transform), property, new AnimationCurve(frames));
        // The clip is added under its own name so it can be played by that name.
        anim.AddClip(clip, name);
        return clip;
    }

    #endregion

    #region effects

    static void BuildEffects(GameObject cam, GameObject effectCam, GameObject deck, GameObject wildCards)
    {
        // The effects object hangs under the main camera, and so do the spawn point and curves
        // made below.
        LevelEffectManager effects = SceneKit.Add<LevelEffectManager>("LevelEffects", cam);
        effects.gameObject.AddComponent<ComboCardSoundManager>();
        effects.mainCamera = cam.GetComponent<Camera>();
        effects.effectCamera = effectCam.GetComponent<Camera>();

        // Each particle system goes through SceneKit.Asset keyed by its name, so one system per
        // name is shared across level loads.
        effects.cardClickEffect = Particles("CardClickEffect", false);
        effects.cardTailEffect = Particles("CardTailEffect", true);
        effects.magicCardTailEffect = Particles("MagicCardTailEffect", true);
        effects.fireClawEffect = Particles("FireClawEffect", false);
        effects.iceClawEffect = Particles("IceClawEffect", false);
        effects.stompCardEffect = Particles("StompCardEffect", false);
        effects.fireBallCardEffect = Particles("FireBallCardEffect", false);
        effects.iceBallCardEffect = Particles("IceBallCardEffect", false);
        effects.diamondsTakenEffect = Particles("DiamondsTakenEffect", false);
        effects.spadesTakenEffect = Particles("SpadesTakenEffect", false);
        effects.clubsTakenEffect = Particles("ClubsTakenEffect", false);
        effects.heartsTakenEffect = Particles("HeartsTakenEffect", false);
        effects.stoneDestroyEffect = Particles("StoneDestroyEffect", false);
        effects.bushDestroyEffect = Particles("BushDestroyEffect", false);
        effects.thornsDestroyEffect = Particles("ThornsDestroyEffect", false);
        // These three are handed over as a GameObject or a Transform, matching the type of the
        // manager's field.
        effects.frenzyEffect = Particles("FrenzyEffect", true).gameObject;
        effects.fireBallEffect = Particles("FireBallEffect", true).transform;
        effects.iceBallEffect = Particles("IceBallEffect", true).transform;
        // The fire cursor is built inline because it also gets FollowMouse, and it loops like the
        // other long-running effects.
        effects.fireCursorEffect = SceneKit.Asset("FireCursorEffect", () =>
        {
            ParticleSystem cursor = NewParticles("FireCursorEffect", true);
            cursor.gameObject.AddComponent<FollowMouse>();
            return cursor;
        }).transform;

        GameObject e = effects.gameObject;
        // spawn matches the Wizard's (0, 0.9, 0) under the camera, and foundation matches
        // FoundationPosition.
        Vector3 spawn = new Vector3(0f, 0.9f, 0f);
        Vector3 foundation = new Vector3(0f, -0.6f, 0f);
        effects.newCardSpawnPoint = Point("NewCardSpawnPoint", e, spawn);
        effects.cardTakenBCurve = Curve("CardTakenCurve", e, Vector3.zero, foundation);
        // The wild card and deck positions are read as world positions but set as local ones under
        // the effects object. The two agree while the camera and the effects object sit at the
        // origin, as built here.
        effects.wildCardTakenBCurve = Curve("WildCardTakenCurve", e, Vector3.zero, wildCards.transform.position);
        effects.wildCardExecutedBCurve = Curve("WildCardExecutedCurve", e, wildCards.transform.position, foundation);
        effects.newWildCardSpawnedBCurve = Curve("NewWildCardSpawnedCurve", e, spawn, wildCards.transform.position);
        effects.newDeckCardSpawnedBCurve = Curve("NewDeckCardSpawnedCurve", e, spawn, deck.transform.position);
        effects.elementBallBCurves = new AbstractBCurve[3];
        // Bends of -0.4, 0 and 0.4 for i = 0, 1 and 2 bow the three ball flights to the left,
        // straight and to the right.
        for (int i = 0; i < 3; i++)
            effects.elementBallBCurves[i] = Curve("ElementBallCurve" + (i + 1), e, Vector3.zero, spawn, (i - 1) * 0.4f);
        // The explicit 0f selects the five-point overload. With the deck at (-0.3, -0.6), the
        // result is a straight line through (-0.225, -0.45), (-0.15, -0.3) and (-0.075, -0.15) to
        // the origin.
        effects.tableDealBCurve = Curve("TableDealCurve", e, deck.transform.position, Vector3.zero, 0f);
    }

    // Bursts play once; the others run until the effect manager stops them.
    static ParticleSystem Particles(string name, bool loop)
    {
        // The loop flag counts only on the first build of a name; later calls return the stored
        // system unchanged.
        return SceneKit.Asset(name, () => NewParticles(name, loop));
    }

    static ParticleSystem NewParticles(string name, bool loop)
    {
        ParticleSystem particles = SceneKit.Prefab<ParticleSystem>(name);
        // Each cycle and each particle lasts half a second.
        particles.loop = loop;
        particles.duration = 0.5f;
        particles.startLifetime = 0.5f;
        return particles;
    }

    static Transform Point(string name, GameObject parent, Vector3 at)
    {
        // The point is placed in its parent's local space.
        Transform point = SceneKit.Obj(name, parent).transform;
        point.localPosition = at;
        return point;
    }

    // A card's flight: rises from its start and comes down on its end.
    static AbstractBCurve Curve(string name, GameObject parent, Vector3 from, Vector3 to)
    {
        // The four points are: from, 0.3 above from, 0.3 above to, and to. For example, the
        // card-taken curve from the origin to (0, -0.6, 0) runs through P1 (0, 0.3), P2 (0, -0.3)
        // and P3 (0, -0.6).
        BCurve3 curve = SceneKit.Add<BCurve3>(name, parent);
        Vector3 lift = new Vector3(0f, 0.3f, 0f);
        curve.p0 = Point("P0", curve.gameObject, from);
        curve.p1 = Point("P1", curve.gameObject, from + lift);
        curve.p2 = Point("P2", curve.gameObject, to + lift);
        curve.p3 = Point("P3", curve.gameObject, to);
        return curve;
    }

    // A spell ball's flight, bowed sideways by bend; P0 is moved onto the target when it is cast.
    static AbstractBCurve Curve(string name, GameObject parent, Vector3 from, Vector3 to, float bend)
    {
        BCurve4 curve = SceneKit.Add<BCurve4>(name, parent);
        Vector3 side = new Vector3(bend, 0f, 0f);
        curve.p0 = Point("P0", curve.gameObject, from);
        // The inner points sit at quarter steps along the line, pushed sideways by bend, with the
        // middle point pushed half again as far. Ball 3 (bend 0.4) from the origin to (0, 0.9)
        // gives P1 (0.4, 0.225), P2 (0.6, 0.45), P3 (0.4, 0.675) and P4 (0, 0.9).
        curve.p1 = Point("P1", curve.gameObject, from + (to - from) * 0.25f + side);
        curve.p2 = Point("P2", curve.gameObject, from + (to - from) * 0.5f + side * 1.5f);
        curve.p3 = Point("P3", curve.gameObject, from + (to - from) * 0.75f + side);
        curve.p4 = Point("P4", curve.gameObject, to);
        return curve;
    }

    #endregion

    #region spells

    // The eight dragon spells: level 1 to 4, an A and a B spell each, paid in one colour per level.
    public static Wizard.SpellDefinition[] SpellDefinitions()
    {
        // Index i is cast straight to Player.SPELL_TYPE, so names must follow that enum's order. i
        // / 2 is the spell level minus one.
        string[] names = { "fire_claw", "ice_claw", "wild_scale", "more_scales", "frenzy", "stomp", "fire_breath", "ice_breath" };
        // For example, i = 4, "frenzy", is level 3: it costs mana[2] = 12 in SPADES and uses the
        // keys "Spell_frenzy", "Spell_frenzy_bg", "spell_frenzy_title" and "spell_frenzy_desc".
        int[] mana = { 8, 10, 12, 15 };
        CardDefinition.CARD_COLOR[] colors = { CardDefinition.CARD_COLOR.CLUBS, CardDefinition.CARD_COLOR.DIAMONDS, CardDefinition.CARD_COLOR.SPADES, CardDefinition.CARD_COLOR.HEARTS };
        Wizard.SpellDefinition[] definitions = new Wizard.SpellDefinition[8];
        for (int i = 0; i < 8; i++)
        {
            definitions[i] = new Wizard.SpellDefinition
            {
                spellType = (Player.SPELL_TYPE)i,
                spellProgressForegroundSpriteName = "Spell_" + names[i],
                spellProgressBackgroundSpriteName = "Spell_" + names[i] + "_bg",
                requireMana = mana[i / 2],
                manaColor = colors[i / 2],
                spellNameKey = "spell_" + names[i] + "_title",
                spellDescKey = "spell_" + names[i] + "_desc"
            };
        }
        return definitions;
    }

    static void BuildSpells(GameObject cam)
    {
        Wizard wizard = SceneKit.Add<Wizard>("Wizard", cam);
        // The Wizard stands at the same point as the new-card spawn point, and both aimed spells
        // below use it as their spellBase.
        wizard.transform.localPosition = new Vector3(0f, 0.9f, 0f);
        wizard.spellDefinitions = SpellDefinitions();
        // FireClaw and FireBreath each get an aim sprite as their model and the Wizard's transform
        // as spellBase.
        FireClaw claw = SceneKit.Add<FireClaw>("FireClaw", wizard.gameObject);
        claw.model = SceneKit.Sprite("FireClawAim", claw.gameObject, "Spell_fire_claw_aim").transform;
        claw.spellBase = wizard.transform;
        FireBreath breath = SceneKit.Add<FireBreath>("FireBreath", wizard.gameObject);
        breath.model = SceneKit.Sprite("FireBreathAim", breath.gameObject, "Spell_fire_breath_aim").transform;
        breath.spellBase = wizard.transform;
        SceneKit.Add<SpellManager>("SpellManager");

        for (int level = 1; level <= 4; level++)
        {
            GameObject go = SceneKit.Button("Spell" + level, cam, null, "SpellTapped");
            // The collider starts off, so until something switches it on, the host reports a spell
            // button as not taking taps (disabled).
            go.GetComponent<Collider>().enabled = false;
            SpellButton button = go.AddComponent<SpellButton>();
            button.spellLevel = level;
            button.progress = SceneKit.Add<UISlider>("SpellProgress" + level, go);
            // Bars start empty, and both progress sprites start with blank names.
            button.progress.sliderValue = 0f;
            button.progressBackgroundSprite = SceneKit.Sprite("SpellBackground" + level, go, string.Empty);
            button.progressForegroundSprite = SceneKit.Sprite("SpellForeground" + level, go, string.Empty);
            button.spellLockedSprite = SceneKit.Sprite("SpellLocked" + level, go, "Spell_locked");
            // A full bar pulses its foreground.
            button.alphaTween = button.progressForegroundSprite.gameObject.AddComponent<TweenAlpha>();
            // The tween starts disabled. Once it is on, PingPong swings the foreground's alpha
            // between its start value and 0.4.
            button.alphaTween.to = 0.4f;
            button.alphaTween.style = UITweener.Style.PingPong;
            button.alphaTween.enabled = false;
        }
    }

    #endregion

    #region summary

    static void BuildSummary(GameObject cam)
    {
        SummaryManager summary = SceneKit.Add<SummaryManager>("Summary", cam);
        GameObject s = summary.gameObject;
        // The panel covers the level in front of it; a tap anywhere on it hurries the summary.
        GameObject panel = summary.model = SceneKit.Obj("SummaryPanel", s);
        // The panel gets its collider from Modal below, since FullScreenCollider derives from
        // Collider. A tap on any child without a collider of its own climbs up to the panel and
        // sends SummaryTapped to the summary object.
        panel.AddComponent<UIButton>();
        UIButtonMessage hurry = panel.AddComponent<UIButtonMessage>();
        hurry.target = s;
        hurry.functionName = "SummaryTapped";

        // Line makes a hidden row with its caption, the row is stored, and Value puts a
        // ValueDisplayer in that row and returns its ValueChanger.
        summary.lvlScore = Value(summary.lvlScoreLine = Line("LevelScoreLine", panel, "Level score"), "LevelScore", "0");
        summary.bonus = Value(summary.bonusLine = Line("BonusLine", panel, "Bonus"), "Bonus", "0");
        summary.bonusNote = SceneKit.Label("BonusNote", summary.bonusLine, string.Empty);
        summary.multiplier = Value(summary.multiplierLine = Line("MultiplierLine", panel, "Multiplier"), "Multiplier", "0.0");
        // The stored ValueChanger leads back to its displayer through GetComponent, which is where
        // the prefix is set.
        summary.multiplier.GetComponent<ValueDisplayer>().prefix = "x";
        summary.multiplierNote = SceneKit.Label("MultiplierNote", summary.multiplierLine, string.Empty);
        summary.lvlTotal = Value(summary.lvlTotalLine = Line("LevelTotalLine", panel, "Level total"), "LevelTotal", "0");
        summary.lvlTotalNote = SceneKit.Label("LevelTotalNote", summary.lvlTotalLine, string.Empty);
        summary.columnsDone = Value(summary.columnsDoneLine = Line("ColumnsLine", panel, "Exp for columns"), "ColumnsExp", "0");
        summary.columnsDoneNote = SceneKit.Label("ColumnsNote", summary.columnsDoneLine, string.Empty);
        summary.spellsExp = Value(summary.spellsExpLine = Line("SpellsLine", panel, "Exp for spells"), "SpellsExp", "0");
        summary.spellsExpNote = SceneKit.Label("SpellsNote", summary.spellsExpLine, string.Empty);
        summary.lvlExp = Value(summary.lvlExpLine = Line("LevelExpLine", panel, "Level exp"), "LevelExp", "0");
        summary.lvlExpNote = SceneKit.Label("LevelExpNote", summary.lvlExpLine, string.Empty);

        SceneKit.Label("YourGoldCaption", panel, "Your gold");
        // Your gold and your exp sit directly on the panel, not in a row, so no hidden row hides
        // them.
        summary.yourGold = Value(panel, "YourGold", "0");
        SceneKit.Label("YourExpCaption", panel, "Your exp");
        summary.yourExp = Value(panel, "YourExp", "0");
        summary.yourExpNote = SceneKit.Label("DragonCanGrow", panel, "Your dragon can grow!").gameObject;
        summary.yourExpNote.SetActive(false);
        summary.biggestCombo = SceneKit.Label("BiggestCombo", panel, string.Empty);

        // These buttons share the panel's z once Modal moves it, so the panel's own collider does
        // not cover them.
        summary.nextButton = SceneKit.Button("Next", panel, s, "NextTapped");
        summary.replayButton = SceneKit.Button("Replay", panel, s, "ReplayTapped");
        summary.replayLevelButton = SceneKit.Button("ReplayLevel", panel, s, "ReplayLevelTapped");
        summary.shopButton = SceneKit.Button("Shop", panel, s, "ShopTapped");

        // A hand's result: perfect, 1 to 4 cards left, failed (5 or more left).
        Transform[] results = new Transform[Hand.HAND_FAIL_CARDS_LEFT + 1];
        for (int left = 0; left < results.Length; left++)
        {
            // left 0 is "Perfect", left equal to HAND_FAIL_CARDS_LEFT is "Failed", and any other
            // count is "CardsLeft" plus that count. The array therefore runs Perfect, then
            // CardsLeft1 upward, then Failed.
            string result = left == 0 ? "Perfect" : left == Hand.HAND_FAIL_CARDS_LEFT ? "Failed" : "CardsLeft" + left;
            // Each result prefab is an asset keyed "Hand" plus the result, such as "HandPerfect"
            // with sprite "Hand_Perfect". The sprite name is set again on every build, including
            // on a reused asset.
            results[left] = SceneKit.Asset("Hand" + result, () => SceneKit.Prefab<UISprite>("Hand" + result)).transform;
            results[left].GetComponent<UISprite>().spriteName = "Hand_" + result;
        }
        summary.handManager = SceneKit.Add<HandManager>("Hands", panel);
        // Ten hands, numbered 1 to 10, all share the one results array and place their results at
        // their own transform.
        summary.handManager.hands = new Hand[10];
        for (int i = 0; i < 10; i++)
        {
            Hand hand = summary.handManager.hands[i] = SceneKit.Add<Hand>("Hand" + (i + 1), summary.handManager.gameObject);
            hand.handIndex = i + 1;
            hand.handResultPrefabs = results;
            hand.resultSpot = hand.transform;
        }
        // Modal must come after all the children exist so that they move to z -0.1 with the panel.
        SceneKit.Modal(panel, -0.1f);
        panel.SetActive(false);
    }

    // A summary line: hidden until the summary reaches it, with its caption.
    static GameObject Line(string name, GameObject panel, string caption)
    {
        GameObject line = SceneKit.Obj(name, panel);
        // The caption is named from the row name minus its last four letters, so LevelScoreLine
        // gives LevelScoreCaption. Every row name passed in here ends in Line.
        SceneKit.Label(name.Substring(0, name.Length - 4) + "Caption", line, caption);
        line.SetActive(false);
        return line;
    }

    static ValueChanger Value(GameObject parent, string name, string format)
    {
        ValueDisplayer displayer = SceneKit.Add<ValueDisplayer>(name, parent);
        displayer.valueFormat = format;
        // Returns the ValueChanger found on the displayer's own object.
        return displayer.GetComponent<ValueChanger>();
    }

    #endregion

    #region tutorials, cheats, button switches

    static void BuildTutorials(GameObject cam)
    {
        SceneKit.Add<TutorialManager>("TutorialManager");
        // Tutorials show in front of the summary.
        SceneKit.Add<TutorialPosition>("TutorialPosition", cam).transform.localPosition = new Vector3(0f, 0f, -0.2f);
        // Each trigger object hangs under Tutorials and is named after its tutorial type.
        GameObject t = SceneKit.Obj("Tutorials");
        Tutorial<SAS_Trigger_PlayTapped>(t, Player.TUTORIAL_TYPE.LEARN, "Take a face-up card one rank above or below the card on the pile. Stuck? Tap the deck for a new card.");
        Tutorial<SAS_Trigger_CardAsFoundation>(t, Player.TUTORIAL_TYPE.CIRCLE, "Ranks go round: an ace goes on a king, and a king on an ace.");
        Tutorial<SAS_Trigger_ComboActive>(t, Player.TUTORIAL_TYPE.COMBO, "Combo! Every card taken until the next deck card earns more gold.");
        // Four tutorials share SAS_Trigger_SpecialCardOnTable and differ only by the type set on
        // the returned trigger.
        Tutorial<SAS_Trigger_SpecialCardOnTable>(t, Player.TUTORIAL_TYPE.WILD_CARD, "Take the wild card: it joins your row and can be played on any card later.").type = SAS_Trigger_SpecialCardOnTable.SPECIAL_CARD_TYPE.WILD;
        Tutorial<SAS_Trigger_SpecialCardOnTable>(t, Player.TUTORIAL_TYPE.HAMMER, "A stone blocks a card. Take the hammer to break it.").type = SAS_Trigger_SpecialCardOnTable.SPECIAL_CARD_TYPE.STONED;
        Tutorial<SAS_Trigger_SpecialCardOnTable>(t, Player.TUTORIAL_TYPE.SWORD, "Bushes block a card. Take all three swords to cut them.").type = SAS_Trigger_SpecialCardOnTable.SPECIAL_CARD_TYPE.BUSHED;
        Tutorial<SAS_Trigger_SpecialCardOnTable>(t, Player.TUTORIAL_TYPE.SHIELD, "Thorns block a card. Take the shield to pass them.").type = SAS_Trigger_SpecialCardOnTable.SPECIAL_CARD_TYPE.THORNED;
        Tutorial<SAS_Trigger_LastLevelFailed>(t, Player.TUTORIAL_TYPE.FAIL, "Five or more cards were left, so this table failed. Five failed tables fail the stage.");
        Tutorial<SAS_Trigger_SkillsAvailable>(t, Player.TUTORIAL_TYPE.SKILLS, "Your dragon knows a spell: take cards of its colour to fill its button, then tap it.");
        // This trigger is switched from level start to level end, so the shop tutorial is launched
        // when a level ends.
        SAS_Trigger_LevelStartsEndsCount firstEnd = Tutorial<SAS_Trigger_LevelStartsEndsCount>(t, Player.TUTORIAL_TYPE.SHOP_BUTTON, "Spend your gold in the shop: tap Shop.");
        firstEnd.onLevelStart = false;
        firstEnd.onLevelEnd = true;
    }

    // A trigger launching the tutorial of that type: a panel with its text and a close button (the Shop has one too).
    public static T Tutorial<T>(GameObject parent, Player.TUTORIAL_TYPE type, string text) where T : Abstract_SAS_Trigger
    {
        // Panels are keyed by type, so each is built once per run. The text passed on the first
        // build stays, and a later call for the same type, whether from here or from the Shop,
        // gets that first panel and its text.
        GameObject panel = SceneKit.Asset("Tutorial_" + type, () =>
        {
            GameObject p = SceneKit.Prefab("Tutorial_" + type);
            p.AddComponent<TutorialPanel>();
            p.AddComponent<UILabel>().text = text;
            // The close button sends Close to its own panel.
            SceneKit.Button("CloseTutorial", p, p, "Close");
            return p;
        });

        SAS_ShowTutorial show = SceneKit.Add<SAS_ShowTutorial>("TutorialTrigger_" + type, parent);
        show.type = type;
        show.tutorialPanelPrefab = panel;
        // The trigger goes on the SAS_ShowTutorial's own object and takes it as its action. The
        // caller gets the trigger back to set its conditions.
        T trigger = show.gameObject.AddComponent<T>();
        trigger.action = show;
        return trigger;
    }

    static void BuildCheats(GameObject cam)
    {
        GameObject cheats = SceneKit.Obj("Cheats");
        // This uses the same key phrase as the Robot and ShowCheatInfo objects in Immortals.
        cheats.AddComponent<KeyPhraseTypedTrigger>().keyPhrase = "cheatKeyPhrase";
        // Keys F1 to F10 are used here; F11 and F12 belong to the Robot in Immortals.
        cheats.AddComponent<AddDeckCardsCheat>().key = "f1";
        cheats.AddComponent<AddExpCheat>().key = "f2";
        cheats.AddComponent<AddGoldCheat>().key = "f3";
        cheats.AddComponent<AddManaCheat>().key = "f4";
        cheats.AddComponent<AddMultiplierCheat>().key = "f5";
        cheats.AddComponent<AddPointsCheat>().key = "f6";
        cheats.AddComponent<AddRandomWildCardCheat>().key = "f7";
        cheats.AddComponent<AddUndoStepCheat>().key = "f8";
        cheats.AddComponent<FinishLevelCheat>().key = "f9";
        cheats.AddComponent<UnlockAllStagesCheat>().key = "f10";
        // This CheatInfo sits under the main camera, so it is hidden along with the level while
        // that camera is off.
        CheatInfo info = SceneKit.Add<CheatInfo>("CheatInfo", cam);
        info.label = info.gameObject.AddComponent<UILabel>();
        // The text lists the keys above by hand, so changing a key means changing this text too.
        info.label.text = "Cheats on: f1 deck +5, f2 exp +100, f3 gold +1000, f4 mana +1, f5 multiplier +0.1, f6 points +50, f7 wild card, f8 undo step, f9 finish, f10 all stages";
    }

    // A trigger (on its own object) that switches button on or off.
    static T SwitchButton<T>(string name, UIButton button, bool enable) where T : Abstract_SAS_Trigger
    {
        // The action's object is a named child of the button's object. The trigger shares that
        // object, and the caller sets the trigger's events on the returned trigger.
        SAS_EnableButton_NGUI action = SceneKit.Add<SAS_EnableButton_NGUI>(name, button.gameObject);
        action.button = button;
        action.shouldEnable = enable;
        T trigger = action.gameObject.AddComponent<T>();
        trigger.action = action;
        return trigger;
    }

    #endregion
}
