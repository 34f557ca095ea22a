// Stand-in for UnityEngine.WWW (Unity 4 engine): reads local file:// urls at once; an image becomes a Texture2D named after the file, not decoded.
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (File.Exists(path))
            {
                texture = new Texture2D();
                texture.name = Path.GetFileNameWithoutExtension(path);
            }
        }

        public Texture2D texture { get; private set; }
    }
}
