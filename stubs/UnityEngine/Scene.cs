// Stand-in for the Unity engine: objects, components, transforms and the scene with its step loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;

	// a deep copy of a game object, put into the scene
	public static Object Instantiate(Object original)
	{
		// Only a GameObject can be copied here; Unity also accepts a component and returns the
		// copy of that component.
		GameObject copy = Scene.Copy((GameObject)original, new Dictionary<Object, Object>(), new List<(Component, Component)>());
		Scene.roots.Add(copy);
		return copy;
	}

	// taken out with its children at the end of the step
	public static void Destroy(Object obj) => Scene.destroyed.Add((GameObject)obj);
}

public class GameObject : Object
{
	public int layer;
	internal List<Component> components = new List<Component>();
	public Transform transform;

	public GameObject(string name) : this(name, true) { }

	internal GameObject(string name, bool inScene)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		// Every object gets a Renderer here, unlike Unity, where a new GameObject has only a
		// Transform.
		AddComponent<Renderer>();
		if (inScene) Scene.roots.Add(this);
	}

	// host only: an object outside the scene, never found or started, to be instantiated
	public static GameObject Prefab(string name) => new GameObject(name, false);

	public static GameObject Find(string name)
	{
		foreach (GameObject o in Scene.All())
			if (o.name == name) return o;
		return null;
	}

	public T AddComponent<T>() where T : Component, new()
	{
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
	public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
	public Renderer renderer => GetComponent<Renderer>();
	public Animation animation => GetComponent<Animation>();
	public AudioSource audio => GetComponent<AudioSource>();
	public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public Animation animation => gameObject.animation;
	public AudioSource audio => gameObject.audio;
	public ParticleEmitter particleEmitter => gameObject.particleEmitter;
	public Component GetComponent(string type) => gameObject.GetComponent(type);
}

public class MonoBehaviour : Component
{
	internal bool started;
	public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component, IEnumerable
{
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	// the offset in the parent's frame, or the world position of a root
	internal Vector3 local;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Quaternion rotation = Quaternion.identity;

	public Transform parent
	{
		get => parentTransform;
		set
		{
			Vector3 p = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Scene.roots.Remove(gameObject);
			parentTransform = value;
			// Setting parent to null throws here, whereas Unity makes the object a root again.
			value.children.Add(this);
			position = p;
		}
	}

	public Vector3 position
	{
		// Parent scale is ignored here, and rotation is a world value that does not follow the
		// parent, unlike Unity.
		get => parentTransform == null ? local : parentTransform.position + parentTransform.rotation * local;
		set => local = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position);
	}

	internal Vector3 lossyScale
	{
		get
		{
			Vector3 p = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
			return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
		}
	}

	public Vector3 eulerAngles
	{
		get => rotation.eulerAngles;
		set => rotation = Quaternion.Euler(value);
	}

	public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
	public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
	public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
	public void LookAt(Vector3 target, Vector3 up) => rotation = Quaternion.LookRotation(target - position, up);
}

// the one static world: what is in it, and the loop that steps it
public static class Scene
{
	internal static List<GameObject> roots = new List<GameObject>();
	internal static List<GameObject> destroyed = new List<GameObject>();
	public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
	public static string name;
	internal static string pending;
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	// clears the world and builds the named scene with the builder the host registered
	public static void Load(string sceneName)
	{
		roots.Clear();
		destroyed.Clear();
		name = sceneName;
		builders[sceneName]();
	}

	internal static IEnumerable<GameObject> All()
	{
		Stack<Transform> stack = new Stack<Transform>();
		for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			yield return t.gameObject;
			for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
		}
	}

	internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
	{
		bool root = map.Count == 0;
		GameObject copy = new GameObject(source.name, false) { layer = source.layer };
		map[source] = copy;
		map[source.transform] = copy.transform;
		copy.transform.local = source.transform.local;
		copy.transform.localScale = source.transform.localScale;
		copy.transform.rotation = source.transform.rotation;
		foreach (Component c in source.components)
		{
			if (c is Transform) continue;
			Component n = c is Renderer ? copy.renderer : (Component)Activator.CreateInstance(c.GetType());
			if (n != copy.renderer) { n.gameObject = copy; copy.components.Add(n); }
			map[c] = n;
			pairs.Add((c, n));
		}
		foreach (Transform child in source.transform.children)
		{
			GameObject childCopy = Copy(child.gameObject, map, pairs);
			childCopy.transform.parent = copy.transform;
			childCopy.transform.local = child.local;
		}
		if (root)
		{
			// field values are copied, references into the copied tree point at the copies
			foreach ((Component from, Component to) in pairs)
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(from);
						if (v is Material m) v = new Material { name = m.name, mainTexture = m.mainTexture };
						else if (v is Object o && map.ContainsKey(o)) v = map[o];
						else if (v is Array a) v = a.Clone();
						f.SetValue(to, v);
					}
		}
		return copy;
	}

	static void Call(MonoBehaviour b, string method)
	{
		if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
			methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return;
		try { m.Invoke(b, null); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
	}

	static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
	{
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		foreach (GameObject o in objects)
			foreach (Component c in o.components)
				if (c is MonoBehaviour b) list.Add(b);
		return list;
	}

	// one fixed step of the game
	public static void Step()
	{
		List<MonoBehaviour> all = Behaviours(All());
		foreach (MonoBehaviour b in all)
			if (!b.started) { b.started = true; Call(b, "Start"); }
		// There is one FixedUpdate per Update here, where Unity runs FixedUpdate once for each
		// fixed time step that has passed, which may be zero or several times per frame.
		foreach (MonoBehaviour b in all) Call(b, "FixedUpdate");
		foreach (MonoBehaviour b in all) Call(b, "Update");
		Camera cam = Camera.main;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue, -1))
			foreach (MonoBehaviour b in Behaviours(new[] { hit.transform.gameObject })) Call(b, "OnMouseOver");
		GUI.drawn.Clear();
		GUI.color = new Color(1, 1, 1, 1);
		foreach (MonoBehaviour b in all) Call(b, "OnGUI");
		foreach (GameObject o in destroyed)
		{
			if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
			else roots.Remove(o);
		}
		destroyed.Clear();
		Input.EndStep();
		Time.time += Time.deltaTime;
		if (pending != null)
		{
			string next = pending;
			pending = null;
			Load(next);
		}
	}
}
