// Stand-in for UnityEngine.Renderer and MeshRenderer (Unity 4 engine): whether it draws and its material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        [SerializeField] private Material ownMaterial;

        // A renderer always has a material; a fresh one is made on first use.
        public Material material
        {
            get
            {
                if (ownMaterial == null)
                {
                    ownMaterial = new Material();
                }
                return ownMaterial;
            }
            set { ownMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
