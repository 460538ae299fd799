// Engine stand-in (Unity): renderers, audio, particles, animator and camera are a renderer's and a device's:
// plain components that keep the state set on them. Camera gives a fixed orthographic screen-to-world mapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { public float length = 1; }
    public class Font : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
        public void SetTextureOffset(string property, Vector2 value) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        [NonSerialized] Material mat;
        public Material material { get => mat ?? (mat = new Material { name = "material" }); set => mat = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class Canvas : Behaviour { public int sortingOrder; }
    public class CanvasGroup : Behaviour { public float alpha = 1; }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        public float volume = 1, pitch = 1;
        public bool loop, ignoreListenerVolume;
        [NonSerialized] float playedAt = -1, pausedAfter = -1;
        /// <summary>A clip plays for its length (loops play on); setting another clip stops it, as in Unity.</summary>
        public AudioClip clip { get => m_Clip; set { if (value != m_Clip) Stop(); m_Clip = value; } }
        public bool isPlaying => playedAt >= 0 && clip != null && (loop || Time.unscaledTime - playedAt < clip.length);
        public void Play() { playedAt = m_Clip != null ? Time.unscaledTime : -1; pausedAfter = -1; }
        public void Stop() { playedAt = -1; pausedAfter = -1; }
        public void Pause() { if (isPlaying) { pausedAfter = Time.unscaledTime - playedAt; playedAt = -1; } }
        public void UnPause() { if (pausedAfter >= 0) { playedAt = Time.unscaledTime - pausedAfter; pausedAfter = -1; } }
    }
    public class AudioListener : Behaviour { public static float volume = 1; }

    public class Animator : Behaviour
    {
        [NonSerialized] public readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetTrigger(int id) => parameters[id] = true;
        public void SetBool(int id, bool value) => parameters[id] = value;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
        public void Pause() { }
        public EmissionModule emission => new EmissionModule { ps = this };
        public MainModule main => new MainModule { ps = this };
        public bool emissionEnabled = true;
        public float startSpeedMultiplier = 1;
        public MinMaxCurve startLifetime, startSize, startRotation;
        public struct EmissionModule { internal ParticleSystem ps; public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; } }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value; }
            public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value; }
            public MinMaxCurve startRotation { get => ps.startRotation; set => ps.startRotation = value; }
            public float startSpeedMultiplier { get => ps.startSpeedMultiplier; set => ps.startSpeedMultiplier = value; }
        }
        [Serializable]
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
        }
    }

    /// <summary>An orthographic camera with a fixed mapping: the screen (Screen.width x Screen.height pixels)
    /// shows 2*orthographicSize world units of height around the camera's position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        static Camera fixedCamera;
        /// <summary>The scenes hold no camera: every script sees the one fixed camera at (0, 0, -10).</summary>
        public static Camera main
        {
            get
            {
                if (fixedCamera == null) { fixedCamera = new GameObject("Main Camera", true).AddComponent<Camera>(); fixedCamera.transform.position = new Vector3(0, 0, -10); }
                return fixedCamera;
            }
        }
        float Aspect => (float)Screen.width / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * Aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            worldPoint.z = rect != null ? rect.position.z : 0;
            return true;
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
    }
}
