// Stand-in for the DOTween tween engine (DG.Tweening): transform tweens run by a hidden object each frame, linear.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<T>(T value);

    /// <summary>
    /// This stub has only Yoyo, while DOTween's LoopType also has Restart and Incremental.
    /// </summary>
    public enum LoopType
    {
        Yoyo,
    }

    /// <summary>
    /// Only Linear here; DOTween also offers CatmullRom and CubicBezier paths.
    /// </summary>
    public enum PathType
    {
        Linear,
    }

    /// <summary>
    /// DOTween's PathMode also has TopDown2D and Sidescroller2D, which are missing here.
    /// </summary>
    public enum PathMode
    {
        Ignore,
        Full3D,
    }

    /// <summary>
    /// One running tween: apply(t) sets its target for t from 0 to 1.
    /// </summary>
    public class Tweener
    {
        internal Component target;
        internal float duration, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal System.Action<Tweener, float> apply;
        internal TweenCallback onComplete, onStepComplete;
        internal TweenCallback<int> onWaypointChange;
        internal float lookAhead;
        internal bool closePath, killed;
        internal int waypoint = -1;

        internal Tweener(Component target, float duration, System.Action<Tweener, float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            DOTweenRunner.Add(this);
        }

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener OnStepComplete(TweenCallback action) { onStepComplete = action; return this; }
        public Tweener OnWaypointChange(TweenCallback<int> action) { onWaypointChange = action; return this; }
        public Tweener SetLookAt(float lookAhead) { this.lookAhead = lookAhead; return this; }
        public Tweener SetOptions(bool closePath) { this.closePath = closePath; return this; }

        /// <summary>
        /// -1 loops for ever; 0 counts as 1.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops == 0 ? 1 : loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>
        /// Advances by dt; false once finished.
        /// </summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            while (true)
            {
                bool back = loopType == LoopType.Yoyo && done % 2 == 1;
                if (elapsed < duration)
                {
                    float t = elapsed / duration;
                    // t is applied without easing, unlike DOTween, whose tweens use OutQuad unless
                    // another ease is set.
                    apply(this, back ? 1f - t : t);
                    return true;
                }
                apply(this, back ? 0f : 1f);
                done++;
                elapsed -= duration;
                if (onStepComplete != null) onStepComplete();
                if (killed) return false;
                if (loops >= 0 && done >= loops)
                {
                    if (onComplete != null) onComplete();
                    return false;
                }
                if (duration <= 0f) return true;
            }
        }
    }

    /// <summary>
    /// The hidden object that advances the tweens each frame by Time.deltaTime.
    /// </summary>
    internal class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener t)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenRunner>();
            runner.tweens.Add(t);
        }

        internal static int Kill(Component target)
        {
            if (runner == null) return 0;
            int n = 0;
            foreach (Tweener t in runner.tweens)
                if (t.target == target && !t.killed)
                {
                    t.killed = true;
                    n++;
                }
            runner.tweens.RemoveAll(t => t.killed);
            return n;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null || !t.Step(Time.deltaTime)) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    /// <summary>
    /// The DO... shortcuts on components.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return new Tweener(target, duration, (tw, t) => target.localPosition = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion start = target.rotation;
            Quaternion end = Quaternion.LookRotation(towards - target.position);
            return new Tweener(target, duration, (tw, t) => target.rotation = Quaternion.Slerp(start, end, t));
        }

        /// <summary>
        /// Moves along straight lines from the current position through the waypoints at an even speed.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            List<Vector3> pts = new List<Vector3>();
            pts.Add(target.position);
            pts.AddRange(path);
            return new Tweener(target, duration, (tw, t) =>
            {
                if (tw.closePath && pts[pts.Count - 1] != pts[0]) pts.Add(pts[0]);
                int wp;
                target.position = PathPoint(pts, t, out wp);
                if (pathMode != PathMode.Ignore && tw.lookAhead > 0f && t < 1f)
                {
                    int unused;
                    Vector3 ahead = PathPoint(pts, Mathf.Min(t + tw.lookAhead, 1f), out unused);
                    if (ahead != target.position) target.LookAt(ahead);
                }
                if (wp != tw.waypoint)
                {
                    tw.waypoint = wp;
                    if (tw.onWaypointChange != null) tw.onWaypointChange(wp);
                }
            });
        }

        static Vector3 PathPoint(List<Vector3> pts, float t, out int waypoint)
        {
            float total = 0f;
            for (int i = 1; i < pts.Count; i++) total += Vector3.Distance(pts[i - 1], pts[i]);
            float d = t * total;
            for (int i = 1; i < pts.Count; i++)
            {
                float len = Vector3.Distance(pts[i - 1], pts[i]);
                if (d < len)
                {
                    waypoint = i - 1;
                    return Vector3.Lerp(pts[i - 1], pts[i], d / len);
                }
                d -= len;
            }
            waypoint = pts.Count - 1;
            return pts[pts.Count - 1];
        }

        /// <summary>
        /// Kills the tweens of this target; returns how many.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return DOTweenRunner.Kill(target);
        }
    }
}
