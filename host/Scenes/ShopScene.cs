// Scene "Shop": artifacts to buy (BuyItemPanel), the gold and exp labels, the dragon egg and the dragon
// of each level, the four skill buttons with their choice, confirmation and info panels, a Wizard
// holding the spell definitions (MasterLevel's), and the tutorial shown once the dragon hatches.
using System;
using UnityEngine;

public static class ShopScene
{
    // In Player.ARTIFACT_TYPE order: chest, leggings, helm, shield, sword, ring, belt, gloves, boots.
    static readonly int[] prices = { 1000, 1200, 1500, 2500, 2000, 3000, 2500, 3500, 4000 };
    /// <summary>
    /// Enum.GetValues lists the members in order of their underlying values, and Build,
    /// BuyItemPanel and Artifacts all loop over this array. In Artifacts, index i also picks
    /// prices[i], so prices must keep one entry per member in this same order, or a price goes to
    /// the wrong artifact or the lookup runs past the end.
    /// </summary>
    static readonly Player.ARTIFACT_TYPE[] artifacts = (Player.ARTIFACT_TYPE[])Enum.GetValues(typeof(Player.ARTIFACT_TYPE));

    public static void Register()
    {
        // Build runs under the scene key "Shop", so any code that loads this scene must use that
        // exact name.
        Engine.RegisterScene("Shop", Build);
    }

    static void Build()
    {
        // The manager is made first because the Back button created next sends its "BackTapped"
        // message to the manager's object.
        ShopManager manager = SceneKit.Add<ShopManager>("ShopManager");
        SceneKit.Button("Back", null, manager.gameObject, "BackTapped");
        MapScene.GoldLabel("Gold", null);
        ExpLabel();
        BuyItemPanel();
        Artifacts();
        Dragon();
        // The spells come from MasterLevelScene.SpellDefinitions(), so the shop and the master
        // level build their Wizards from the same definition source.
        SceneKit.Add<Wizard>("Wizard").spellDefinitions = MasterLevelScene.SpellDefinitions();
        SkillPanels();
        // Each of the four skill buttons offers two adjacent SPELL_TYPE values: skill i gets 2i-2
        // and 2i-1. For example, skill 1 gets 0 and 1, and skill 4 gets 6 and 7, so together the
        // buttons cover SPELL_TYPE values 0 to 7.
        for (int i = 1; i <= 4; i++)
        {
            SkillButton skill = SceneKit.Add<SkillButton>("Skill" + i);
            skill.gameObject.AddComponent<Collider>();
            skill.sprite = skill.gameObject.AddComponent<UISprite>();
            skill.lvlUpSpriteName = "Skill_LvlUp";
            skill.lockedSpriteName = "Skill_Locked";
            // The arrow sprite is created as a child of this skill's own object, so each button
            // carries its own arrow.
            skill.arrow = SceneKit.Sprite("Skill" + i + "Arrow", skill.gameObject, "Skill_Arrow").gameObject;
            skill.skillLvl = i;
            skill.spellOption_A = (Player.SPELL_TYPE)(2 * i - 2);
            skill.spellOption_B = (Player.SPELL_TYPE)(2 * i - 1);
        }

        SceneKit.Add<TutorialManager>("TutorialManager");
        SceneKit.Add<TutorialPosition>("TutorialPosition");
        // This adds the DRAGON_SKILLS tutorial, using the SAS_Trigger_DragonHatched trigger type,
        // and its text points the player to the arrow on a skill button.
        MasterLevelScene.Tutorial<SAS_Trigger_DragonHatched>(null, Player.TUTORIAL_TYPE.DRAGON_SKILLS, "Your dragon has hatched! Tap the skill with the arrow to teach it its first spell.");
    }

    static void ExpLabel()
    {
        ValueDisplayer displayer = SceneKit.Add<ValueDisplayer>("Exp");
        // As a .NET custom format, "0" prints a number rounded to a whole value with no
        // separators; for example, 1234.6 prints as "1235".
        displayer.valueFormat = "0";
        ExpLabel exp = displayer.gameObject.AddComponent<ExpLabel>();
        // The UILabel and ValueChanger are looked up on the displayer's object rather than added.
        // If that object has no such component, Unity's GetComponent returns null and the field
        // stays null.
        exp.expLabel = displayer.GetComponent<UILabel>();
        exp.valueChanger = displayer.GetComponent<ValueChanger>();
        exp.valueDisplayer = displayer;
        exp.progressDisplayer = displayer.gameObject.AddComponent<ProgressDisplayer>();
        exp.progressDisplayer.progress = SceneKit.Add<UISlider>("ExpBar", displayer.gameObject);
    }

    static void BuyItemPanel()
    {
        BuyItemPanel buy = SceneKit.Add<BuyItemPanel>("BuyItemPanel");
        buy.panel = SceneKit.Add<UIPanel>("BuyPanel", buy.gameObject);
        buy.windowBackground = SceneKit.Sprite("BuyWindow", buy.panel.gameObject, "Shop_Window");
        buy.title = SceneKit.Label("BuyTitle", buy.panel.gameObject, string.Empty);
        buy.description = SceneKit.Label("BuyDescription", buy.panel.gameObject, string.Empty);
        buy.buyButton = SceneKit.Button("Buy", buy.panel.gameObject, buy.gameObject, "BuyTapped", true).GetComponent<UIImageButton>();
        SceneKit.Button("Cancel", buy.panel.gameObject, buy.gameObject, "CancelTapped");
        buy.panelDefinitions = new BuyItemPanel.PanelDefinition[artifacts.Length];
        for (int i = 0; i < artifacts.Length; i++)
        {
            // The key is the lowercased member name; a member named X produces "shop_item_x_title"
            // and "shop_item_x_desc". Each PanelDefinition sits at the same index as its artifact.
            string key = "shop_item_" + artifacts[i].ToString().ToLowerInvariant();
            buy.panelDefinitions[i] = new BuyItemPanel.PanelDefinition { artifact = artifacts[i], titleKey = key + "_title", descriptionKey = key + "_desc" };
        }
        // The buy window is hidden once it is fully built.
        buy.panel.gameObject.SetActive(false);
    }

    // Per artifact: on the shelf while not owned (tap to buy), worn once owned.
    static void Artifacts()
    {
        for (int i = 0; i < artifacts.Length; i++)
        {
            // The enum name is rewritten with only its first letter kept as is and the rest
            // lowercased, for example "SWORD" becomes "Sword". This one form names the slot and
            // the objects under it, and the "Shop_" and "Hero_" sprites.
            string name = artifacts[i].ToString().Substring(0, 1) + artifacts[i].ToString().Substring(1).ToLowerInvariant();
            GameObject slot = SceneKit.Obj(name + "Slot");
            GameObject shelf = SceneKit.Button(name, slot, null, "Buy");
            shelf.AddComponent<UISprite>().spriteName = "Shop_" + name;
            BuyableArtifact buyable = shelf.AddComponent<BuyableArtifact>();
            buyable.type = artifacts[i];
            buyable.price = prices[i];
            // Each slot carries two ArtifactItem components for the same type. This one controls
            // the shelf button and sets visibleIfOwn to false; the second controls the worn sprite
            // and keeps visibleIfOwn at its default.
            ArtifactItem forSale = slot.AddComponent<ArtifactItem>();
            forSale.type = artifacts[i];
            forSale.item = shelf;
            forSale.visibleIfOwn = false;
            ArtifactItem owned = slot.AddComponent<ArtifactItem>();
            owned.type = artifacts[i];
            owned.item = SceneKit.Sprite(name + "Owned", slot, "Hero_" + name).gameObject;
        }
    }

    // The egg shows at dragon level 0 and each grown dragon at its own level; a tap pokes it.
    static void Dragon()
    {
        GameObject egg = SceneKit.Button("Egg", null, null, "EggTapped");
        egg.AddComponent<UISprite>().spriteName = "Shop_Egg";
        DragonEgg dragonEgg = egg.AddComponent<DragonEgg>();
        dragonEgg.crackArrow = SceneKit.Sprite("CrackArrow", egg, "Shop_CrackArrow").gameObject;
        // NotReadyPrefab is passed as a method, so SceneKit.Asset controls when the label is
        // built; its result becomes the egg's notReadyLabelPrefab.
        dragonEgg.notReadyLabelPrefab = SceneKit.Asset("NotReady", NotReadyPrefab);

        // Level 0 does not create a new object: it points at the egg. Levels 1 to 4 each create
        // their own dragon button, with sprites "Shop_Dragon1" to "Shop_Dragon4", and each button
        // carries a PokeDragon.
        for (int level = 0; level <= 4; level++)
        {
            ShowOnDragonLevel show = SceneKit.Add<ShowOnDragonLevel>("DragonLevel" + level);
            show.dragonLevel = level;
            if (level == 0)
            {
                show.target = egg;
                continue;
            }
            show.target = SceneKit.Button("Dragon" + level, null, null, "Poke");
            show.target.AddComponent<UISprite>().spriteName = "Shop_Dragon" + level;
            show.target.AddComponent<PokeDragon>();
        }
    }

    static Transform NotReadyPrefab()
    {
        GameObject notReady = SceneKit.Prefab("NotReady");
        notReady.AddComponent<UILabel>().text = "Not ready yet!";
        AnimationClip pop = new AnimationClip();
        pop.name = "Pop";
        // The x and y scale both go from 0 to 1 over 0.2 seconds, which makes the label pop into
        // view; z scale has no curve.
        pop.SetCurve("", typeof(Transform), "localScale.x", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f)));
        pop.SetCurve("", typeof(Transform), "localScale.y", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f)));
        Animation animation = notReady.AddComponent<Animation>();
        animation.AddClip(pop, pop.name);
        // Setting this as the default clip means a Play() call with no clip name plays "Pop".
        animation.clip = pop;
        return notReady.transform;
    }

    static void SkillPanels()
    {
        ChooseSkillPanel choose = SceneKit.Add<ChooseSkillPanel>("ChooseSkillPanel");
        choose.panel = SceneKit.Add<UIPanel>("ChoosePanel", choose.gameObject);
        GameObject p = choose.panel.gameObject;
        choose.windowBackground = SceneKit.Sprite("ChooseWindow", p, "Shop_Window");
        choose.titleSkill_A = SceneKit.Label("TitleA", p, string.Empty);
        choose.descriptionSkill_A = SceneKit.Label("DescriptionA", p, string.Empty);
        choose.spriteSkill_A = SceneKit.Button("SkillA", p, choose.gameObject, "Skill_A_Tapped").AddComponent<UISprite>();
        choose.titleSkill_B = SceneKit.Label("TitleB", p, string.Empty);
        choose.descriptionSkill_B = SceneKit.Label("DescriptionB", p, string.Empty);
        choose.spriteSkill_B = SceneKit.Button("SkillB", p, choose.gameObject, "Skill_B_Tapped").AddComponent<UISprite>();
        SceneKit.Button("SkillCancel", p, choose.gameObject, "CancelTapped");
        // At -0.1, the choice window sits behind the confirm panel, which uses -0.2.
        SceneKit.Modal(p, -0.1f);
        p.SetActive(false);

        ConfirmSkillChoicePanel confirm = SceneKit.Add<ConfirmSkillChoicePanel>("ConfirmSkillChoicePanel");
        confirm.panel = SceneKit.Add<UIPanel>("ConfirmPanel", confirm.gameObject);
        SceneKit.Button("Confirm", confirm.panel.gameObject, confirm.gameObject, "ConfirmTapped");
        SceneKit.Button("Reconsider", confirm.panel.gameObject, confirm.gameObject, "ReconsiderTapped");
        // In front of the choice window it asks about.
        SceneKit.Modal(confirm.panel.gameObject, -0.2f);
        confirm.panel.gameObject.SetActive(false);

        SpellInfoPanel info = SceneKit.Add<SpellInfoPanel>("SpellInfoPanel");
        info.panel = SceneKit.Add<UIPanel>("InfoPanel", info.gameObject);
        info.title = SceneKit.Label("InfoTitle", info.panel.gameObject, string.Empty);
        info.desc = SceneKit.Label("InfoDescription", info.panel.gameObject, string.Empty);
        SceneKit.Button("CloseInfo", info.panel.gameObject, info.gameObject, "Close");
        // All three skill panels are hidden once built.
        info.panel.gameObject.SetActive(false);
    }
}
