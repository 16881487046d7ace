// Stand-in for the Unity engine (UnityEngine): physics, animation, audio, particles and rendering as plain types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>
    /// Keeps clip, volume, loop and whether it plays; makes no sound.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        /// <summary>
        /// Stays true from Play until Stop while the source is active and enabled, even for a clip
        /// that does not loop; in Unity it turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { playing = true; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { playing = true; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Bounds local { get { return new Bounds(Vector3.zero, Vector3.zero); } }
        /// <summary>
        /// The world box around the collider's own box, from the transform's position, rotation and scale.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var t = transform;
                var e = Vector3.Scale(local.extents, t.lossyScale);
                Vector3 x = t.rotation * Vector3.right * e.x, y = t.rotation * Vector3.up * e.y, z = t.rotation * Vector3.forward * e.z;
                var size = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                return new Bounds(t.TransformPoint(local.center), size * 2);
            }
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds local { get { return new Bounds(center, size); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f; public float height = 2f; public int direction = 1;
        internal override Bounds local
        {
            get
            {
                float d = 2 * radius, h = Math.Max(height, d);
                return new Bounds(center, new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d));
            }
        }
    }

    /// <summary>
    /// Unless kinematic, moves by its velocity each frame; no gravity, forces or collisions.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 centerOfMass;
        /// <summary>
        /// Never true here; Unity reports true once a body has come to rest.
        /// </summary>
        public bool IsSleeping() { return false; }
        public Vector3 position { get { return transform.position; } }
        /// <summary>
        /// Both AddForce overloads ignore the force; Unity adds it to the velocity at the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(float x, float y, float z) { }
        /// <summary>
        /// Moves the body at once; Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void Sleep() { }
        public void WakeUp() { }
    }

    public class Collision
    {
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Collider collider { get; set; }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }
    public struct ContactPoint { public Vector3 point { get; set; } public Vector3 normal { get; set; } }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    /// <summary>
    /// Casts test the bounds of the scene's active colliders (triggers too) on the layers of the mask.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// Without a mask these use -1, every layer; Unity's default mask leaves out the Ignore
        /// Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
        /// <summary>
        /// The nearest hit; a collider the ray starts in is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            // Colliders are tested only by their world axis-aligned bounds, so a rotated box or a
            // capsule can be hit where Unity, which tests the true shape, would miss.
            foreach (var hit in Sweep(new Bounds(ray.origin, Vector3.zero), ray.direction, maxDistance, layerMask))
                if (hit.distance > 0 && (hitInfo.collider == null || hit.distance < hitInfo.distance)) hitInfo = hit;
            return hitInfo.collider != null;
        }
        /// <summary>
        /// The box around the capsule swept along the direction; colliders it starts in are hit at distance 0.
        /// </summary>
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            // A box that holds the whole capsule is swept instead of the capsule itself, so it can
            // hit at corners that a real capsule passes.
            var size = new Vector3(Math.Abs(point1.x - point2.x), Math.Abs(point1.y - point2.y), Math.Abs(point1.z - point2.z)) + Vector3.one * 2 * radius;
            return Sweep(new Bounds((point1 + point2) * 0.5f, size), direction.normalized, maxDistance, -1).ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var list = new List<Collider>();
            foreach (var c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                // Distance is measured to the nearest point of the collider's bounds, not of its
                // shape as in Unity.
                var d = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z)) - position;
                if (d.sqrMagnitude <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }

        static List<Collider> Colliders(int layerMask)
        {
            var list = new List<Collider>();
            foreach (var go in Host.scene.ToArray())
                if (go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
                    foreach (var c in go.comps) if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        /// <summary>
        /// Hits of a box moved along a unit direction: where it first touches each collider's bounds.
        /// </summary>
        static List<RaycastHit> Sweep(Bounds box, Vector3 dir, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 lo = b.min - box.extents, hi = b.max + box.extents, o = box.center, normal = Vector3.zero;
                float near = 0, far = Mathf.Infinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = At(o, i), di = At(dir, i), l = At(lo, i), h = At(hi, i);
                    if (Math.Abs(di) < 1e-6f) { miss = oi < l || oi > h; continue; }
                    float t1 = (l - oi) / di, t2 = (h - oi) / di;
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > near) { near = t1; normal = new Vector3(i == 0 ? -Math.Sign(di) : 0, i == 1 ? -Math.Sign(di) : 0, i == 2 ? -Math.Sign(di) : 0); }
                    far = Math.Min(far, t2);
                    miss = near > far;
                }
                if (!miss && near <= maxDistance) hits.Add(new RaycastHit { point = o + dir * near, normal = near > 0 ? normal : dir * -1, distance = near, collider = c });
            }
            return hits;
        }
        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        /// <summary>
        /// The physics step: each active body that is not kinematic moves by its velocity.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            // Velocity itself is never changed, so useGravity has no effect, unlike Unity, where
            // gravity accelerates such bodies.
            foreach (var go in Host.scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.comps.ToArray())
                        if (c is Rigidbody body && !body.isKinematic) body.transform.position += body.velocity * deltaTime;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float start;
        internal bool playing;
        public bool IsName(string name) { return hash == Animator.StringToHash(name); }
        /// <summary>
        /// Always false; Unity compares the tag of the current state.
        /// </summary>
        public bool IsTag(string tag) { return false; }
        /// <summary>
        /// Seconds since Play rather than a fraction of the clip, so every state reads as one
        /// second long and the value keeps growing; it is 0 while the animator is disabled or
        /// inactive.
        /// </summary>
        public float normalizedTime { get { return playing ? Time.time - start : 0f; } }
        public int fullPathHash { get { return hash; } }
        public int nameHash { get { return hash; } }
    }

    /// <summary>
    /// Keeps its parameters and the state last played (each state lasts one second).
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state;
        float stateStart;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name ?? "") h = (h ^ c) * 16777619;
                return h;
            }
        }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public float GetFloat(int id) { return parameters.TryGetValue(id, out var v) && v is float f ? f : 0f; }
        /// <summary>
        /// The trigger stays set until ResetTrigger; Unity clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(int id) { SetBool(id, true); }
        public void ResetTrigger(int id) { SetBool(id, false); }
        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void Play(int stateNameHash) { state = stateNameHash; stateStart = Time.time; }
        /// <summary>
        /// Switches at once and ignores the duration, where Unity blends over it.
        /// </summary>
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { hash = state, start = stateStart, playing = enabled && gameObject.activeInHierarchy }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
        public void Update(float deltaTime) { }
    }

    public enum WrapMode { Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float speed = 1f;
        public float normalizedTime;
        public WrapMode wrapMode;
        /// <summary>
        /// Fixed at one second for every clip; Unity gives the clip's real length.
        /// </summary>
        public float length { get { return 1f; } }
    }

    /// <summary>
    /// Legacy animation: keeps the clip asked for.
    /// </summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public AnimationClip clip;
        public WrapMode wrapMode;
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
                return s;
            }
        }
        float started;
        public bool isPlaying { get { return playing != null && Running(); } }
        bool Running()
        {
            var s = this[playing];
            var mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || s.speed == 0 || Time.time - started < s.length / Math.Abs(s.speed);
        }
        public bool Play() { return Play(clip != null ? clip.name : ""); }
        public bool Play(string animation) { playing = animation; started = Time.time; return true; }
        public void Sample() { }
    }

    public class Texture : Object { }

    public class Renderer : Component
    {
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
    }
    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            return transform.TransformPoint(new Vector3((p.x - 0.5f) * 2 * h * aspect, (p.y - 0.5f) * 2 * h, p.z));
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    /// <summary>
    /// Legacy particle emitter.
    /// </summary>
    public class ParticleEmitter : Component
    {
        public void Emit() { }
        public void Emit(int count) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void CallStatic(string methodName, params object[] args) { throw new NotSupportedException("no Android on a desktop player"); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("no Android on a desktop player"); }
        public T GetStatic<T>(string fieldName) { throw new NotSupportedException("no Android on a desktop player"); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new NotSupportedException("no Android on a desktop player"); }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>
    /// Hermite curve through its keys, clamped at both ends.
    /// </summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                var a = keys[i - 1]; var b = keys[i];
                if (t > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0) return b.value;
                float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
