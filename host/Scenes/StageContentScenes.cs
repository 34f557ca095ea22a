// Scenes "lvl1".."lvl20" (loaded additively as a stage's content): the stage's LevelConfig with its
// ten tables made in code, their deck sizes, the background and the atmospherics.
using UnityEngine;

public static class StageContentScenes
{
    public static void Register()
    {
        for (int stage = 1; stage <= 20; stage++)
        {
            int s = stage;
            Engine.RegisterScene("lvl" + s, () => Build(s));
        }
    }

    static void Build(int stage)
    {
        LevelConfig config = SceneKit.Add<LevelConfig>("LevelConfig");
        for (int table = 1; table <= 10; table++)
        {
            config.configs[table - 1] = SceneKit.Asset("lvl" + stage + "/Table" + table, () => Table(stage, table));
            config.deckCards[table - 1] = config.configs[table - 1].transform.childCount + 12 - stage / 4;
        }
        config.backgroundTexture = new Texture2D();
        config.backgroundTexture.name = "lvl" + stage + "_background";
        config.atmospherics = new Transform[] { SceneKit.Asset("lvl" + stage + "/Atmospherics", () => SceneKit.Prefab<ParticleSystem>("Atmospherics")).transform };
    }

    // Table t: columns A, B, ... of 2 or 3 cards (6 to 12 in all), each card covering the one below it
    // and, from the first and third rows, the one below to its right. From stage 2 on, some tables put an
    // obstruction on the bottom-right card, which covers nothing, and its tools on cards above it: stones
    // from stage 2, bushes from 3, thorns from 4. Every third table has a wild card.
    static GameObject Table(int stage, int t)
    {
        int cols = 3 + t % 2;
        int rows = t <= 3 ? 2 : 3;
        GameObject root = SceneKit.Prefab("Table" + t);
        CardPosition[,] grid = new CardPosition[cols, rows];
        for (int r = 0; r < rows; r++)
        {
            for (int c = 0; c < cols; c++)
            {
                CardPosition p = grid[c, r] = SceneKit.Add<CardPosition>((char)('A' + c) + (r + 1).ToString(), root);
                p.transform.localPosition = new Vector3((c - (cols - 1) / 2f) * 0.22f - (r % 2) * 0.11f, 0.45f - r * 0.15f, r * 0.01f);
                p.revealedOnStart = r > 0 && (c + r + t) % 3 == 0;
            }
        }
        for (int r = 0; r + 1 < rows; r++)
        {
            for (int c = 0; c < cols; c++)
                grid[c, r].successors = r % 2 == 0 && c + 1 < cols ? new[] { grid[c, r + 1], grid[c + 1, r + 1] } : new[] { grid[c, r + 1] };
        }

        int kind = stage < 2 ? 0 : t % Mathf.Min(stage, 4);
        CardPosition obstructed = grid[cols - 1, rows - 1];
        obstructed.isStoned = kind == 1;
        grid[1, 0].isHammer = kind == 1;
        obstructed.isBushed = kind == 2;
        grid[0, 0].isSword = grid[1, 0].isSword = grid[0, 1].isSword = kind == 2;
        obstructed.isThorned = kind == 3;
        grid[0, 0].isShield = kind == 3;
        grid[cols - 1, 0].isWild = t % 3 == 2;
        return root;
    }
}
