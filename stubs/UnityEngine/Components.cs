// Stand-in for the Unity engine's camera, sound, animation, particle, rendering and asset types: own
// code, written from the calls that src/ makes. Nothing is rendered and nothing is heard; each keeps
// what is set so that a run can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The camera on the active object tagged MainCamera.
        static Camera found;

        public static Camera main
        {
            get
            {
                if (found != null && found.enabled && found.CompareTag("MainCamera") && found.gameObject.activeInHierarchy) return found;
                foreach (GameObject go in World.SceneObjects())
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return found = c;
                    }
                return null;
            }
        }

        float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        // Pinhole projection onto the screen, origin bottom-left, z the depth.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = transform.rotation.Inverse() * (position - transform.position);
            float z = d.z;
            float k = Math.Abs(z) < 1e-6f ? 0f : Focal / z;
            return new Vector3(Screen.width / 2f + d.x * k, Screen.height / 2f + d.y * k, z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 d = new Vector3((pos.x - Screen.width / 2f) / Focal, (pos.y - Screen.height / 2f) / Focal, 1f);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        internal bool playing;

        public bool isPlaying { get { return playing; } }

        /// <summary>
        /// In this stub isPlaying stays true once Play is called, even for a clip that does not
        /// loop; Unity clears it when the clip ends.
        /// </summary>
        public void Play() { playing = true; }
    }

    public class Animator : Behaviour
    {
        internal string state = "";
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) { state = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        internal override Component CloneFor(GameObject owner)
        {
            Animator a = (Animator)base.CloneFor(owner);
            a.bools = new Dictionary<string, bool>(bools);
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        internal bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;

        /// <summary>
        /// On first read, this stub makes a blank Material named after the object; Unity's material
        /// gives a copy of the renderer's shared material.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }

        internal override Component CloneFor(GameObject owner)
        {
            Renderer r = (Renderer)base.CloneFor(owner);
            r.mat = null;
            return r;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture : Object
    {
        internal Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D(string name) : base(name) { }
    }
}
