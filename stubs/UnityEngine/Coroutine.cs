// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds and AsyncOperation (Unity 4 engine): the coroutine scheduler, resumed once a frame after the Updates.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A scene load; progress climbs to 0.9 while loading and is 1 once done.
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool additive;
        internal float elapsed;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private readonly string method;
        private object waitingFor;
        private int yieldFrame;
        private double resumeTime;
        private bool done;

        private Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
        }

        // Runs to the first yield at once.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, method);
            running.Add(co);
            co.Advance();
            return co;
        }

        // All of owner's coroutines, or those started by that method name.
        internal static void Stop(MonoBehaviour owner, string method)
        {
            foreach (Coroutine co in running)
            {
                if (ReferenceEquals(co.owner, owner) && (method == null || co.method == method))
                {
                    co.done = true;
                }
            }
        }

        internal static void RunAll()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!co.done && co.Ready)
                {
                    co.Advance();
                }
            }
            running.RemoveAll(co => co.done);
        }

        // Null, numbers and anything else wait one frame; a Coroutine until it ends, WaitForSeconds until its time.
        private bool Ready
        {
            get
            {
                if (waitingFor is Coroutine)
                {
                    return ((Coroutine)waitingFor).done;
                }
                if (Engine.frame <= yieldFrame)
                {
                    return false;
                }
                if (waitingFor is WaitForSeconds)
                {
                    return Engine.Now >= resumeTime - 1e-4;
                }
                return true;
            }
        }

        private void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                // A coroutine waiting on this one goes on in the same frame.
                foreach (Coroutine waiter in running.ToArray())
                {
                    if (!waiter.done && waiter.waitingFor == this)
                    {
                        waiter.Advance();
                    }
                }
                return;
            }
            waitingFor = routine.Current;
            yieldFrame = Engine.frame;
            if (waitingFor is WaitForSeconds)
            {
                resumeTime = Engine.Now + ((WaitForSeconds)waitingFor).seconds;
            }
        }
    }
}
