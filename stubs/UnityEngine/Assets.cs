// Stand-in for the Unity engine (UnityEngine): meshes, materials, sprites, the camera, audio and
// particles. State only: nothing is drawn and no sound is made (art is blank placeholders).
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Color[] colors;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public void CopyPropertiesFromMaterial(Material mat)
        {
            mainTexture = mat.mainTexture;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// This renderer's own material instances.
        /// </summary>
        public Material[] materials;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here a sound stays playing until Stop whether it loops or not, unlike Unity, where a
        /// clip that does not loop stops playing at its end.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        float rate = 10f;

        public bool isPlaying { get; private set; }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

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
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            /// <summary>
            /// Particles a second.
            /// </summary>
            public float rateOverTime
            {
                get { return system.rate; }
                set { system.rate = value; }
            }
        }
    }
}
