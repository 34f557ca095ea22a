// Scenes "Outro" (the closing movie; Skip goes on to Gratz) and "Gratz" (Continue goes to the main menu).
using UnityEngine;

public static class EndScenes
{
    public static void Register()
    {
        Engine.RegisterScene("Outro", BuildOutro);
        Engine.RegisterScene("Gratz", BuildGratz);
    }

    static void BuildOutro()
    {
        MovieTexture movie = new MovieTexture();
        movie.name = "Outro";
        movie.duration = 30f;
        SceneKit.Add<MeshRenderer>("Movie").material.mainTexture = movie;
        SceneKit.Add<PlayMovie>("PlayMovie");
        Next("Skip", "Gratz");
    }

    static void BuildGratz()
    {
        SceneKit.Sprite("Congratulations", null, "Gratz");
        Next("Continue", "MM");
    }

    static void Next(string name, string level)
    {
        SceneKit.Button(name, null, null, "LoadLevel").AddComponent<LoadLevelScript>().levelToLoad = level;
    }
}
