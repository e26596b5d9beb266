// Stand-in for Unity's built-in components and assets with no logic here: Rigidbody, AudioListener, Camera, ReflectionProbe, AudioClip, AudioSource, Material.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an object active in hierarchy, one tagged "MainCamera" preferred.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Scheduler.objects)
                {
                    if (go.destroyed || go.IsAsset || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam == null || !cam.enabled) continue;
                        if (go.tag == "MainCamera") return cam;
                        if (first == null) first = cam;
                    }
                }
                return first;
            }
        }
    }

    public class ReflectionProbe : Behaviour
    {
        public void RenderProbe() { }
    }

    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : default(Color);
        }
    }
}
