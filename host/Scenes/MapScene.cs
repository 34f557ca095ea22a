// Scene "Map": the 20 stage buttons with the selection arrow, Shop and Menu buttons, the gold label
// and a bird flying along a curve.
using UnityEngine;

public static class MapScene
{
    public static void Register()
    {
        Engine.RegisterScene("Map", Build);
    }

    static void Build()
    {
        MapManager manager = SceneKit.Add<MapManager>("MapManager");
        // MapManager receives the arrow sprite's transform rather than the sprite.
        manager.arrow = SceneKit.Sprite("Arrow", null, "Map_Arrow").transform;
        for (int i = 1; i <= 20; i++)
        {
            MapButton button = SceneKit.Add<MapButton>("Stage" + i);
            // The buttons sit five to a row, 20 units apart, with rows going down: Stage1 at (0,
            // 0), Stage5 at (80, 0), Stage6 at (0, -20) and Stage20 at (80, -60).
            button.transform.localPosition = new Vector3(20 * ((i - 1) % 5), -20 * ((i - 1) / 5), 0);
            button.stageIndex = i;
            button.sprite = button.gameObject.AddComponent<UISprite>();
            // Each button holds both sprite names, enabled and locked, along with a collider of
            // its own.
            button.enableSpriteName = "Map_Stage";
            button.disableSpriteName = "Map_StageLocked";
            button.buttonCollider = button.gameObject.AddComponent<Collider>();
        }
        SceneKit.Button("Shop", null, manager.gameObject, "LoadShop");
        SceneKit.Button("Menu", null, manager.gameObject, "LoadMM");
        GoldLabel("Gold", null);

        BCurve4 path = SceneKit.Add<BCurve4>("BirdPath");
        Transform[] points = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            points[i] = SceneKit.Obj("P" + i, path.gameObject).transform;
            // The points form a zigzag for the bird: P0 (0, 0), P1 (25, 10), P2 (50, 0), P3 (75,
            // 10) and P4 (100, 0).
            points[i].localPosition = new Vector3(25 * i, 10 * (i % 2), 0);
        }
        path.p0 = points[0];
        path.p1 = points[1];
        path.p2 = points[2];
        path.p3 = points[3];
        path.p4 = points[4];
        MoveOnBCurve bird = SceneKit.Sprite("Bird", null, "Map_Bird").gameObject.AddComponent<MoveOnBCurve>();
        bird.bCurve = path;
        bird.speed = 0.2f;
    }

    // The player's gold, counting up from the last shown amount (the Shop has one too).
    public static void GoldLabel(string name, GameObject parent)
    {
        ValueDisplayer displayer = SceneKit.Add<ValueDisplayer>(name, parent);
        // Format "0" shows whole numbers, where the summary's multiplier uses "0.0".
        displayer.valueFormat = "0";
        GoldLabel gold = displayer.gameObject.AddComponent<GoldLabel>();
        // GoldLabel reaches the count through the ValueChanger on the displayer's own object.
        gold.valueChanger = displayer.GetComponent<ValueChanger>();
    }
}
