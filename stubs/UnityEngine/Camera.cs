// Stand-in for UnityEngine.Camera (Unity 4 engine): maps screen pixels to world points linearly, centred on the camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // World units from the screen's centre to its top edge (the engine's default orthographic size).
        private const float HalfHeight = 5f;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                {
                    Camera camera = go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        private float PixelsPerUnit { get { return Screen.height / (2f * HalfHeight); } }

        // z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f,
                               (position.y - eye.y) * PixelsPerUnit + Screen.height / 2f,
                               position.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                               eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit,
                               eye.z + position.z);
        }
    }
}
