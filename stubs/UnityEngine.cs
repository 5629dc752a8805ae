// Stand-in for the Unity engine (UnityEngine), not the engine: only the members that the game's
// scripts and the example host call, doing what the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Base of the scene's objects and assets: a name, Instantiate and Destroy.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Puts a copy of the original, with its components' fields and its children, in the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation.q;
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            PlayerLoop.destroyed.Add(obj);
        }
    }

    /// <summary>
    /// An object of the scene: a tag, an active flag and components, the first its Transform.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>
        /// Makes an active object with a Transform in the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activates or deactivates the object; deactivating stops the coroutines under it.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            PlayerLoop.StopCoroutines(r => !r.owner.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Adds a new component of type T.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component of type T, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The first active object in the scene with the tag, or null.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>
        /// Copies this object, its components and its children into the scene under parent.
        /// </summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// The first component of type T on the same object.
        /// </summary>
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Whether the object has the tag.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        /// <summary>
        /// A copy of this component's fields for another object.
        /// </summary>
        internal Component CopyTo(GameObject copy)
        {
            Component component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    /// <summary>
    /// A component that can be switched off; disabled ones get no calls.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Base of the scripts: the player loop calls their messages by name; coroutines run on it.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield now, then on in the player loop.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Routine started = new PlayerLoop.Routine { owner = this, body = routine };
            PlayerLoop.coroutines.Add(started);
            started.Step();
        }

        /// <summary>
        /// Stops every coroutine of this behaviour, the running one too.
        /// </summary>
        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(r => r.owner == this);
        }
    }

    /// <summary>
    /// Position and rotation, through the parents, and the children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        internal Num.Quaternion localRotation = Num.Quaternion.Identity;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Moves the transform under another parent, keeping its world position and rotation.
        /// </summary>
        public void SetParent(Transform value)
        {
            Vector3 worldPosition = position;
            Num.Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Turn(parentTransform.rotation, localPosition); }
            set { localPosition = parentTransform == null ? value : Turn(Num.Quaternion.Inverse(parentTransform.rotation), value - parentTransform.position); }
        }

        internal Num.Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Num.Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// The world rotation in degrees, each in 0..360, applied Z first, then X, then Y.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Num.Quaternion world = rotation;
                Vector3 x = Turn(world, Vector3.right);
                Vector3 y = Turn(world, new Vector3(0, 1, 0));
                Vector3 z = Turn(world, new Vector3(0, 0, 1));
                return new Vector3(Degrees(Math.Asin(Math.Clamp(-z.y, -1, 1))), Degrees(Math.Atan2(z.x, z.z)), Degrees(Math.Atan2(x.y, y.y)));
            }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z).q; }
        }

        /// <summary>
        /// Turns about the transform's own axes.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            localRotation *= Quaternion.Euler(x, y, z).q;
        }

        /// <summary>
        /// Moves along the transform's own axes, or the world's.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : Turn(rotation, translation);
        }

        /// <summary>
        /// The children.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }

        /// <summary>
        /// The vector turned by the rotation.
        /// </summary>
        private static Vector3 Turn(Num.Quaternion rotation, Vector3 v)
        {
            Num.Vector3 turned = Num.Vector3.Transform(new Num.Vector3(v.x, v.y, v.z), rotation);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        /// <summary>
        /// Radians as degrees in 0..360.
        /// </summary>
        private static float Degrees(double radians)
        {
            return (float)(radians * 180 / Math.PI + 360) % 360;
        }
    }

    /// <summary>
    /// A sphere that starts OnTriggerEnter on both objects when it begins to overlap another.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// Keeps the animation flags by name.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Sets a flag.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    /// <summary>
    /// Stands in for the sound device: prints the name of each clip played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays the clip; a missing clip plays nothing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    /// <summary>
    /// A sound, known by its file's name.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A picture, known by its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Assets from the Resources folder beside the program.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The asset whose file has that name, or null where there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path);
            return found ? new T { name = path } : null;
        }
    }

    /// <summary>
    /// The running program.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// Asks the host to end the run after this frame.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.quit = true;
        }
    }

    /// <summary>
    /// What a coroutine yields to wait for seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        public readonly float seconds;

        /// <summary>
        /// Waits that many seconds.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
