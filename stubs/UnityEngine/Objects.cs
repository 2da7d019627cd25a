// Stand-in for the Unity engine's objects (not Unity): GameObject, its components and the
// Transform, kept as plain state that the frames of Engine run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public override string ToString() => name;

        /// <summary>Copies a GameObject and its components, with their field values, into an active object.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and passing a component throws on the cast,
            // whereas Unity copies the component's whole object and returns the copied component.
            GameObject source = (GameObject)original;
            // The copy starts active even when the source is inactive, and the source's children
            // are not copied, unlike Unity, which keeps the source's active state and clones the
            // whole hierarchy.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            foreach (Component part in source.components.Where(c => !(c is Transform)))
                copy.Attach(part.Copy());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        /// <summary>
        /// A component argument throws on the cast, where Unity keeps the component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, persistent;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public Animation animation => GetComponent<Animation>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent?.gameObject.activeInHierarchy ?? true);
        internal bool gone => destroyed || (transform.parent?.gameObject.gone ?? false);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T part) where T : Component
        {
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method on every script of the object; with no receiver, one error line.</summary>
        public void SendMessage(string methodName)
        {
            if (!Engine.Message(this, methodName, null))
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public GUIText guiText => gameObject.GetComponent<GUIText>();
        public Renderer renderer => gameObject.GetComponent<Renderer>();

        internal Component Copy() => (Component)MemberwiseClone();
        /// <summary>
        /// Gives only the object's name, where Unity adds the component type in brackets.
        /// </summary>
        public override string ToString() => gameObject.name;
    }

    public class MonoBehaviour : Component
    {
        internal bool loaded, started;

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });
    }

    /// <summary>Position and rotation, following the parent's; no scale.</summary>
    public class Transform : Component
    {
        Vector3 local;
        Quaternion localTurn = Quaternion.identity;
        Transform parentT;

        /// <summary>Keeps the world position and rotation, as the engine does.</summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentT = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            get => parentT == null ? local : parentT.position + parentT.rotation * local;
            set => local = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localTurn : parentT.rotation * localTurn;
            set => localTurn = parentT == null ? value.normalized : Quaternion.Inverse(parentT.rotation) * value.normalized;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localTurn.eulerAngles; set => localTurn = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Rotate(Vector3 eulers) => localTurn = (localTurn * Quaternion.Euler(eulers)).normalized;
        public void LookAt(Vector3 worldPosition)
        {
            if (Vector3.Distance(worldPosition, position) > 0) rotation = Quaternion.LookRotation(worldPosition - position);
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
