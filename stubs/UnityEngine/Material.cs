// Stand-in for UnityEngine.Material (Unity 4 engine): only the texture it shows.
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture;
    }
}
