// Stand-in for UnityEngine.Texture, Texture2D and MovieTexture (Unity 4 engine): named images, never decoded; a movie only keeps its playing time.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class MovieTexture : Texture
    {
        public bool loop;
        // Seconds the movie runs; not looping, it stops by itself after that much simulated time.
        public float duration;

        private bool playing;
        private float startTime;

        public bool isPlaying
        {
            get { return playing && (loop || Time.time - startTime < duration); }
        }

        public void Play()
        {
            if (!isPlaying)
            {
                startTime = Time.time;
                playing = true;
            }
        }
    }
}
