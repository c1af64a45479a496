// Stand-in for Unity's built-in components (camera, plain physics, animator, audio, line, UI,
// navigation, pointer events): only the members that the game's scripts and the example use. What
// they would show or play is written out, a line each; ToString gives the state that `show` prints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The active camera tagged MainCamera.
        public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class Collider : Component
    {
    }

    // The one collider shape of the stand-in.
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
    }

    public static class Physics
    {
        static IEnumerable<SphereCollider> Colliders()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()).ToList();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }

        // The nearest collider that the ray enters, within maxDistance, on a layer in layerMask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            var dir = direction.normalized;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var offset = origin - c.transform.position;
                float b = Vector3.Dot(offset, dir), d = b * b - Vector3.Dot(offset, offset) + c.radius * c.radius;
                float t = -b - (float)Math.Sqrt(Math.Max(0, d));
                if (d >= 0 && t >= 0 && t <= maxDistance && t < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public bool isKinematic;

        // An impulse away from the blast point, lowered by upwardsModifier, fading to nothing at
        // the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance < explosionRadius)
            {
                var direction = (transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized;
                velocity += direction * explosionForce * (1 - distance / explosionRadius) / mass;
            }
        }

        /// <summary>
        /// Moves by velocity alone, with no gravity, drag or collisions. A Unity Rigidbody falls
        /// under gravity by default.
        /// </summary>
        internal void Move()
        {
            if (!isKinematic)
            {
                transform.position += velocity * Time.deltaTime;
            }
        }

        public override string ToString() => "Rigidbody velocity " + velocity + " isKinematic " + isKinematic;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value)
            {
                Engine.Write("anim " + gameObject.name + " " + name + "=" + value);
            }
            bools[name] = value;
        }

        public override string ToString() => "Animator enabled " + enabled + string.Concat(bools.Select(b => " " + b.Key + "=" + b.Value));
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() => Engine.Write("sound " + clip.name);
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];
        float width;

        /// <summary>
        /// The end width is ignored and only the start width is kept. Unity's SetWidth sets both
        /// ends.
        /// </summary>
        public void SetWidth(float start, float end) => width = start;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public override string ToString() => "LineRenderer width " + width + " " + string.Join(" ", positions);
    }
}

namespace UnityEngine.AI
{
    // Walks straight toward its destination at its speed while enabled.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        internal void Move()
        {
            var offset = destination - transform.position;
            if (enabled && hasPath)
            {
                // The agent only moves. It never turns toward its heading, unlike Unity's agent,
                // which rotates by default.
                transform.position += Vector3.ClampMagnitude(offset, speed * Time.deltaTime);
            }
        }

        public override string ToString() => "NavMeshAgent enabled " + enabled + " destination " + destination;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value = "";

        public string text
        {
            get => value;
            set
            {
                if (!Engine.building && value != this.value)
                {
                    Engine.Write("text " + gameObject.name + ": " + value);
                }
                this.value = value;
            }
        }

        public override string ToString() => "Text \"" + text + "\"";
    }

    public class Image : Component
    {
        public float fillAmount = 1;

        public override string ToString() => "Image fillAmount " + fillAmount;
    }

    public class Slider : Component
    {
        public float value;

        public override string ToString() => "Slider value " + value;
    }

    public class Scrollbar : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;

        public override string ToString() => "Button interactable " + interactable;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
