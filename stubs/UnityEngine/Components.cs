// Stand-in for the Unity engine: renderers, cameras, animation, sound and particles. Nothing is drawn or
// heard; each keeps what it was asked, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own;

        public Material material { get { return own ?? (own = new Material()); } }

        internal override void ResetClone()
        {
            if (own != null)
                own = new Material { color = own.color };
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }

        internal override void ResetClone()
        {
            base.ResetClone();
            positions = (Vector3[])positions.Clone();
        }
    }

    public class Camera : Behaviour
    {
        // the enabled camera tagged MainCamera
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Live())
                    if (g.CompareTag("MainCamera") && g.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        string state;

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        // each PlayOneShot, in order
        public List<(AudioClip clip, float volumeScale)> oneShots = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add((clip, volumeScale)); }
        /// <summary>
        /// Does nothing in this stub, while Unity's Stop halts the clip the source is playing.
        /// </summary>
        public void Stop() { }

        internal override void ResetClone() { oneShots = new List<(AudioClip, float)>(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub isPlaying stays true once set, while Unity's turns false when the system
        /// stops or finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Sprite : Object { }
}
