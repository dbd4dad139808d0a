// Stand-in for the Unity engine (UnityEngine): renderers, camera, animator, audio and assets. Draws
// nothing and plays no sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        /// <summary>The stand-in's own: a blank named sprite.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>One Material per renderer, as Unity's material.</summary>
    public class Renderer : Behaviour
    {
        Material mMaterial;
        public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
        internal override void OnCloned() { if (mMaterial != null) mMaterial = new Material { color = mMaterial.color }; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[0];
        public int numPositions { get { return mPositions.Length; } set { System.Array.Resize(ref mPositions, value); } }
        public void SetPositions(Vector3[] positions) { for (int i = 0; i < mPositions.Length && i < positions.Length; i++) mPositions[i] = positions[i]; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first enabled camera on an active object of a loaded scene.</summary>
        public static Camera main
        {
            get { foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) return c; return null; }
        }

        /// <summary>Orthographic: the screen centre is the camera's position, 2*orthographicSize world
        /// units span Screen.height pixels, and the camera's rotation turns the result.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float _k = 2 * orthographicSize / Screen.height;
            Vector3 _offset = new Vector3((position.x - Screen.width / 2f) * _k, (position.y - Screen.height / 2f) * _k, position.z);
            return transform.position + transform.rotation * _offset;
        }
    }

    /// <summary>Records the triggers it is given; no clips play.</summary>
    public class Animator : Behaviour
    {
        /// <summary>The stand-in's own: every trigger set, in order.</summary>
        public readonly List<string> Triggers = new List<string>();
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class AudioClip : Object
    {
        /// <summary>The stand-in's own: a silent named clip.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Keeps its settings and play state; plays no sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Canvas : Behaviour { }
}
