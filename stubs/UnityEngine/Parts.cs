// Stand-in for Unity's rendering, audio, animation, UI, event-system and navigation components. Nothing is
// drawn or played: each keeps the state that scripts set, for scripts and the host to read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Only records the trigger name; unlike Unity, no controller parameter is set and no state
        /// changes.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets the flag: isPlaying stays true until Stop is called, whereas in Unity it turns
        /// false by itself when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Returns the stored material itself, whereas Unity's material getter creates and returns
        /// a copy for this renderer.
        /// </summary>
        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
        public Material[] materials { get; set; } = new Material[0];
    }

    public class ParticleSystem : Component
    {
        public float startLifetime { get; set; } = 5f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
    }

    public class Canvas : Behaviour { }

    public static class RenderSettings
    {
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Scrollbar : Behaviour
    {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class GraphicRaycaster : Behaviour { }
    public class CanvasScaler : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        /// Walkable areas, registered by the host (Unity bakes them into the scene).
        public static readonly List<Bounds> areas = new List<Bounds>();

        /// <summary>
        /// areaMask is ignored in this stub, unlike Unity, which samples only the areas in the
        /// mask.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            var near = areas.Select(a => a.ClosestPoint(sourcePosition)).OrderBy(p => Vector3.Distance(p, sourcePosition)).ToList();
            if (near.Count == 0 || Vector3.Distance(near[0], sourcePosition) > maxDistance) return false;
            hit.position = near[0];
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        bool moving;
        public float speed = 3.5f;
        public float remainingDistance => moving ? Vector3.Distance(transform.position, destination) : 0f;
        public bool SetDestination(Vector3 target) { destination = target; moving = true; return true; }

        internal void Move(float dt)
        {
            if (!moving || !enabled || !gameObject.activeInHierarchy) return;
            Vector3 step = destination - transform.position;
            if (step != Vector3.zero) transform.rotation = Quaternion.LookRotation(new Vector3(step.x, 0, step.z) == Vector3.zero ? transform.forward : new Vector3(step.x, 0, step.z));
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
        }
    }
}

// The scripts import these namespaces and use nothing in them; an assembly shows a namespace only with a type in it.
namespace UnityEngine.Advertisements { internal static class Empty { } }
namespace UnityEngine.Purchasing { internal static class Empty { } }
namespace UnityEngine.SocialPlatforms { internal static class Empty { } }
