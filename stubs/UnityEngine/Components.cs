// A stand-in for the Unity engine: cameras, physics bodies and colliders that move nothing, assets,
// sound sources that only record what they play, the Android bridge, and the inspector attributes.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The active camera whose object is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && go.activeInHierarchy && camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Perspective projection through this camera's transform; z is the depth along its forward.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(0.5f + 0.5f * local.x / (local.z * tan * aspect), 0.5f + 0.5f * local.y / (local.z * tan), local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112,
    }

    /// <summary>No physics: velocity and constraints are kept as set, forces move nothing.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
        }
    }

    /// <summary>Detects nothing: the host delivers contacts with SendMessage.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>No sound device: a clip counts as playing until its length has passed in game time, and the host can read what was played.</summary>
    public class AudioSource : Behaviour
    {
        private double playingUntil;

        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;

        public bool isPlaying
        {
            get { return Engine.time < playingUntil; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }
            Engine.playedClips.Add(clip);
            playingUntil = Math.Max(playingUntil, Engine.time + clip.length);
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Animator : Behaviour
    {
        public void Play(int stateNameHash)
        {
        }
    }

    /// <summary>There is no Java VM here: making a class throws, as Unity does off Android.</summary>
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new Exception("There is no Java VM here");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new Exception("There is no Java VM here: " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new Exception("There is no Java VM here");
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
