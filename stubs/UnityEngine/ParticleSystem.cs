// Stand-in for UnityEngine.ParticleSystem (Unity 4 engine): no particles are drawn; it keeps the timing that decides whether it is alive.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public float startLifetime = 5f;
        public float startSize = 1f;

        private bool emitting;
        private float elapsed;
        private float lifeLeft;
        private int seenFrame = -1;

        // Play, Stop and IsAlive act on the child systems too, as the engine's defaults do.
        public void Play()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
            {
                system.Wake();
                if (!system.emitting)
                {
                    system.emitting = true;
                    system.elapsed = 0f;
                }
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
            {
                system.Wake();
                system.EndEmitting();
            }
        }

        // Alive while emitting and, after that, while the last particles live (startLifetime).
        public bool IsAlive()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
            {
                system.Wake();
                if (system.emitting || system.lifeLeft > 0f)
                {
                    return true;
                }
            }
            return false;
        }

        internal override void EngineFrame()
        {
            Wake();
            if (emitting)
            {
                elapsed += Time.deltaTime;
                if (!loop && elapsed >= duration)
                {
                    EndEmitting();
                }
            }
            else if (lifeLeft > 0f)
            {
                lifeLeft -= Time.deltaTime;
            }
        }

        private void EndEmitting()
        {
            if (emitting)
            {
                emitting = false;
                lifeLeft = startLifetime;
            }
        }

        // Not seen active in this frame or the one before: the object was new or inactive, and plays on awake now.
        private void Wake()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (seenFrame < Engine.frame - 1)
            {
                emitting = true;
                elapsed = 0f;
            }
            seenFrame = Engine.frame;
        }
    }
}
