// Stand-in for the Unity player loop (the host program's part, not Unity API) and for Time, Input, Debug, Application and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Plays the engine's part: steps frames, holds input, empties the scene.</summary>
    public static class Host
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        private static readonly List<(KeyCode, bool)> pendingKeys = new List<(KeyCode, bool)>();
        private static readonly FrameContext context = new FrameContext();
        public static Vector3 mousePosition;
        public static string streamingAssetsPath = "StreamingAssets";
        public static int SceneIndex;
        public static readonly List<string> Log = new List<string>();

        private sealed class FrameContext : SynchronizationContext
        {
            public readonly Queue<Action> queue = new Queue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue)
                {
                    queue.Enqueue(() => d(state));
                }
            }
        }

        static Host()
        {
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>Runs an action inside the next frame, on the main thread.</summary>
        public static void Post(Action action)
        {
            context.Post(_ => action(), null);
        }

        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add((key, true));
        }

        public static void ReleaseKey(KeyCode key)
        {
            pendingKeys.Add((key, false));
        }

        internal static bool Key(KeyCode key, int kind)
        {
            return (kind == 0 ? held : up).Contains(key);
        }

        public static void Step(float dt = 1f / 60f)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach ((KeyCode k, bool press) in pendingKeys)
            {
                if (press)
                {
                    held.Add(k);
                }
                else
                {
                    held.Remove(k);
                    up.Add(k);
                }
            }
            pendingKeys.Clear();
            while (true)
            {
                Action a;
                lock (context.queue)
                {
                    if (context.queue.Count == 0)
                    {
                        break;
                    }
                    a = context.queue.Dequeue();
                }
                Guard(a);
            }
            List<MonoBehaviour> live = behaviours.Where(b => b.isActiveAndEnabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Each(live, b => b.Call("Update"));
            Ticks(false);
            Each(live, b => b.Call("LateUpdate"));
            Ticks(true);
            List<Object> doomed = destroyQueue.ToList();
            destroyQueue.Clear();
            doomed.ForEach(o => o.DestroyNow());
            up.Clear();
        }

        private static void Each(List<MonoBehaviour> list, Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in list)
            {
                if (b.isActiveAndEnabled && b.started)
                {
                    Guard(() => action(b));
                }
            }
        }

        private static void Ticks(bool endOfFrame)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => b.coroutines != null && b.gameObject.activeInHierarchy).ToList())
            {
                b.coroutines.ToList().ForEach(c => c.Tick(endOfFrame));
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        public static void Frames(int n, float dt = 1f / 60f)
        {
            for (int i = 0; i < n; i++)
            {
                Step(dt);
            }
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            float end = Time.time + seconds - dt / 2;
            while (Time.time < end)
            {
                Step(dt);
            }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds = 30, float dt = 1f / 60f)
        {
            float end = Time.time + maxSeconds;
            while (!done())
            {
                if (Time.time >= end)
                {
                    return false;
                }
                Step(dt);
            }
            return true;
        }

        /// <summary>Empties the scene and the clock, as a fresh player start.</summary>
        public static void Reset()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null).ToList())
            {
                go.DestroyNow();
            }
            GameObject.all.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            lock (context.queue)
            {
                context.queue.Clear();
            }
            held.Clear();
            up.Clear();
            pendingKeys.Clear();
            Log.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            SceneIndex = 0;
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;

        /// <summary>
        /// Sees only keys fed through Host.PressKey and Host.ReleaseKey, never a real keyboard;
        /// Unity reads the actual device.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return Host.Key(key, 0);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Host.Key(key, 1);
        }
    }

    public static class Debug
    {
        private static void Write(string kind, object message)
        {
            // Each message is also kept in Host.Log with a kind prefix and written to standard
            // output; Unity sends it to its own console and log file without such a prefix.
            string line = kind + message;
            lock (Host.Log)
            {
                Host.Log.Add(line);
            }
            Console.WriteLine(line);
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        /// <summary>
        /// Does nothing here; Unity draws the line in the Scene view, and in the Game view when
        /// gizmos are on.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Gives the relative path held in Host.streamingAssetsPath, "StreamingAssets" unless
        /// changed; Unity gives a full path inside the player's data folder.
        /// </summary>
        public static string streamingAssetsPath => Host.streamingAssetsPath;
    }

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

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }

    /// <summary>A running IEnumerator: resumed by the frame loop as its current yield asks.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object wait;
        private float until;
        private int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Tick(bool endOfFrame)
        {
            if (done || (wait is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && frame == Time.frameCount)
                || (wait is WaitForSeconds && Time.time < until)
                || (wait is AsyncOperation op && !op.isDone)
                || (wait is Coroutine co && !co.done))
            {
                return;
            }
            Resume();
        }

        internal void Resume()
        {
            frame = Time.frameCount;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    stack.Clear();
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (wait is WaitForSeconds w)
                {
                    until = Time.time + w.seconds;
                }
                return;
            }
            done = true;
            owner.coroutines?.Remove(this);
        }
    }
}
