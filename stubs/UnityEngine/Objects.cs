// Stand-in for the game engine, not the engine itself: objects, components and transforms, with
// only the members that the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;

    /// <summary>
    /// Only a null reference converts to false here; in Unity a destroyed object also converts to
    /// false.
    /// </summary>
    public static implicit operator bool(Object o) { return o != null; }

    public static Object FindObjectOfType(Type type) {
      // Searches the components of every GameObject made so far in the process, active or not,
      // whereas Unity's FindObjectOfType skips inactive objects.
      return GameObject.all.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }
  }

  public class GameObject : Object {
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name = "GameObject") {
      this.name = name;
      all.Add(this);
      transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) { activeSelf = value; }

    public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

    public T AddComponent<T>() where T : Component, new() {
      var component = new T { gameObject = this };
      components.Add(component);
      // As the editor's saved scene would, each public style left unset gets one named after its field.
      foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle) && f.GetValue(component) == null))
        field.SetValue(component, new GUIStyle { name = field.Name });
      (component as MonoBehaviour)?.Send("Awake");
      return component;
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public Camera camera { get { return GetComponent<Camera>(); } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool started;
    internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

    internal object Send(string method) {
      var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Send(methodName)); }

    public void StartCoroutine(IEnumerator routine) {
      if (routine.MoveNext())
        coroutines.Add(routine);
    }
  }

  public class Camera : Behaviour {
    public float orthographicSize = 5;
  }

  public class Rigidbody : Component { }

  public class Transform : Component, IEnumerable {
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    private Transform parentTransform;
    private readonly List<Transform> children = new List<Transform>();

    // Local position, rotation and scale are kept when the parent changes.
    public Transform parent {
      get { return parentTransform; }
      // Unity's parent setter instead keeps the world position and rotation and recomputes the
      // local values.
      set {
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
      }
    }

    public Vector3 position {
      get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
      set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
    }

    public Quaternion rotation {
      get { return parent == null ? localRotation : parent.rotation * localRotation; }
      set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
    }

    private Vector3 TransformPoint(Vector3 point) {
      var inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
      return parent == null ? inParent : parent.TransformPoint(inParent);
    }

    private Vector3 InverseTransformPoint(Vector3 point) {
      if (parent != null)
        point = parent.InverseTransformPoint(point);
      var local = Quaternion.Inverse(localRotation) * (point - localPosition);
      return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
    }

    public Transform Find(string path) {
      var found = this;
      foreach (var name in path.Split('/'))
        found = found?.children.FirstOrDefault(c => c.gameObject.name == name);
      return found;
    }

    public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
  }
}
