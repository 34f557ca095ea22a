// Stand-in for UnityEngine.GUITexture (Unity 4 engine): a flat screen overlay (a fader's black cover).
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
}
