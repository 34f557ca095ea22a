// Stand-in for UnityEngine.Animation and AnimationState (Unity 4 legacy animation): plays one added clip at a time, once, sampling its curves each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        internal string name;
        internal AnimationClip clip;
        public float time;
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        // The added clips are what a copy inherits; their states (speed, time) belong to each copy.
        [SerializeField] private AnimationClip[] clips = new AnimationClip[0];
        [SerializeField] private string[] clipNames = new string[0];
        private List<AnimationState> states;
        private AnimationState playing;

        private List<AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new List<AnimationState>();
                    for (int i = 0; i < clips.Length; i++)
                    {
                        states.Add(new AnimationState { name = clipNames[i], clip = clips[i] });
                    }
                }
                return states;
            }
        }

        public AnimationState this[string name]
        {
            get { return States.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            States.Add(new AnimationState { name = newName, clip = clip });
            System.Array.Resize(ref clips, clips.Length + 1);
            System.Array.Resize(ref clipNames, clipNames.Length + 1);
            clips[clips.Length - 1] = clip;
            clipNames[clipNames.Length - 1] = newName;
        }

        // Plays the state of the default clip, stopping any other; a clip already playing carries on where it is.
        public void Play()
        {
            AnimationState state = this[clip.name];
            if (playing != state)
            {
                Stop();
                state.time = 0f;
                playing = state;
            }
        }

        // Rewinds to the start; the transforms keep the pose last sampled.
        private void Stop()
        {
            if (playing != null)
            {
                playing.time = 0f;
                playing = null;
            }
        }

        // Time runs at the state's speed; past either end the end pose is sampled and the clip stops.
        internal override void EngineFrame()
        {
            if (!enabled || playing == null)
            {
                return;
            }
            float length = playing.clip.length;
            playing.time += Time.deltaTime * playing.speed;
            bool ended = playing.time >= length || playing.time < 0f;
            playing.clip.Sample(transform, Mathf.Clamp(playing.time, 0f, length));
            if (ended)
            {
                Stop();
            }
        }
    }
}
