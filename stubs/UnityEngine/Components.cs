// Stand-in for the Unity engine's built-in components and assets: Camera, the 2D physics types
// (bodies move by their velocity each fixed step; no gravity, no solver), renderers, Animator,
// audio and particles (state only, no sound or drawing), Font, AnimationCurve, Canvas.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public static Camera main => EngineHost.ActiveObjects().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Orthographic: the screen's height spans twice orthographicSize world units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Ignores the camera's rotation and projection mode, which Unity's ScreenToWorldPoint
            // takes into account.
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               transform.position.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                               position.z);
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        /// <summary>
        /// A force over one fixed step changes the velocity by force / mass x step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            // The step is fixed at 0.02 s, Unity's default fixed step, and the velocity changes at
            // once, where Unity applies the force at the next physics step.
            velocity = velocity + force / mass * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual float Reach => 0.5f;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Reach => radius;
    }

    public sealed class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The enabled colliders of active objects that the ray passes within their reach of,
        /// before the distance, nearest first.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            direction.Normalize();
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled))
            {
                Vector2 toCenter = (Vector2)collider.transform.position - origin;
                float along = toCenter.x * direction.x + toCenter.y * direction.y;
                float aside = Math.Abs(toCenter.x * direction.y - toCenter.y * direction.x);
                // Each collider is treated as a circle of its reach around its object's position,
                // ignoring offset, shape and scale. Distance is measured to the point beside that
                // centre, not to the collider's edge as in Unity.
                if (along >= 0 && along <= distance && aside <= collider.Reach)
                {
                    hits.Add(new RaycastHit2D { collider = collider, distance = along });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public sealed class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Unlike Unity, isPlaying stays true until Stop is called, even after the clip would
            // have ended.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("AudioSource: " + name + " plays " + clip?.name + (mute ? " (muted)" : ""));
        }
    }

    public sealed class ParticleSystem : Component
    {
        private bool emitting = true;

        public bool isPlaying { get; private set; }
        public EmissionModule emission => new EmissionModule(this);

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }
    }

    public sealed class Font : Object
    {
        internal Font()
        {
        }
    }

    [Serializable]
    public class AnimationCurve
    {
    }

    public sealed class Canvas : Behaviour
    {
    }
}
