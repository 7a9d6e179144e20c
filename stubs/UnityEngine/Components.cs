// Stand-in for the Unity engine (not Unity itself): the plain built-in components the scripts use, with
// just enough behaviour to be observed. Art (sprites, materials, clips) is a named placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    /// <summary>
    /// Plays one named clip at a time; a clip ends after its length over its speed, then the queued one
    /// plays.
    /// </summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        Queue<string> queued = new Queue<string>();
        string playing;
        float played;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                {
                    states[name] = new AnimationState();
                }
                return states[name];
            }
        }

        public bool IsPlaying(string name) { return playing == name; }

        /// <summary>
        /// The stub switches at once and ignores fadeLength, where Unity blends from the old clip
        /// over that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength)
        {
            playing = name;
            played = 0;
        }

        public void CrossFadeQueued(string name, float fadeLength)
        {
            if (playing == null)
            {
                CrossFade(name, fadeLength);
            }
            else
            {
                queued.Enqueue(name);
            }
        }

        void Update()
        {
            if (playing != null)
            {
                played += Time.deltaTime * this[playing].speed;
                // In this stub every clip ends after one pass, while Unity keeps a looping clip
                // playing.
                if (played >= clips.Find(c => c.name == playing).length)
                {
                    playing = queued.Count > 0 ? queued.Dequeue() : null;
                    played = 0;
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here. Unity warns about a parameter its controller lacks, and resets
        /// a trigger once a transition uses it.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.ContainsKey(name) && parameters[name]; }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        /// <summary>
        /// Pushes the body away from the point, weaker with distance, not at all beyond the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
            {
                velocity += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius);
            }
        }
    }

    public class CharacterJoint : Component { }
    public class Collider : Component { }
    public class AudioSource : Behaviour { }
    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        public Bounds bounds;
        public Material material;
        public bool isPartOfStaticBatch;
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (Renderer renderer in staticBatchRoot.GetComponentsInChildren<Renderer>(true))
            {
                renderer.isPartOfStaticBatch = true;
            }
        }
    }

    public class Camera : Behaviour
    {
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;
        public float fieldOfView = 60;

        /// <summary>
        /// Any camera counts in this stub, while Unity's Camera.main takes an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }

    public class Outline : Behaviour { }
}
