// Stand-in for the Unity engine's built-in components. They hold state for the scripts and the
// host to read: nothing is drawn or heard. Colliders are plain circles; the camera is
// orthographic and stands at the origin.
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Every collider here is a circle of this radius in x and y, with z ignored. Unity's
        /// Collider2D has no radius and takes its shape from subclasses.
        /// </summary>
        public float radius = 0.5f;

        internal bool Overlaps(Collider2D other)
        {
            return Distance(transform.position, other.transform.position) < radius + other.radius;
        }

        internal bool OverlapPoint(Vector3 point)
        {
            return Distance(transform.position, point) <= radius;
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, whereas Unity's turns false when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public float speed = 1f;

        // The state of the last Play.
        public string playedState;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playedState = stateName;
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material instance;

        public int sortingOrder;

        public Material material
        {
            get => instance ?? (instance = new Material());
            set => instance = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;

        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // A camera is created when none exists, whereas Unity's Camera.main returns null
                // when no camera is tagged MainCamera.
                if (mainCamera == null)
                {
                    mainCamera = new GameObject("Main Camera", false).AddComponent<Camera>();
                }
                return mainCamera;
            }
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Vector3(
                (position.x - origin.x) / (2f * HalfWidth) + 0.5f,
                (position.y - origin.y) / (2f * orthographicSize) + 0.5f,
                position.z - origin.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Vector3(
                (position.x - 0.5f) * 2f * HalfWidth + origin.x,
                (position.y - 0.5f) * 2f * orthographicSize + origin.y,
                position.z + origin.z);
        }
    }
}
