// Stand-in for UnityEngine.Collider (Unity 4 engine): only whether it takes taps (enabled).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
}
