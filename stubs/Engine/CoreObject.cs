// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and Transform,
// with Instantiate (hierarchy copy), deferred Destroy, and the placeholder rules for prefabs whose assets are missing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public class Object
	{
		internal string m_name;
		internal bool m_destroyed;

		public string name
		{
			get { var c = this as Component; return c != null && !ReferenceEquals(c.gameObject, null) ? c.gameObject.m_name : m_name; }
			set { var c = this as Component; if (c != null && !ReferenceEquals(c.gameObject, null)) c.gameObject.m_name = value; else m_name = value; }
		}

		internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && m_destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj, float t = 0f) { if (!Dead(obj)) EngineLoop.pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!Dead(go)) go.transform.root.gameObject.m_dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.m_destroyed = false; return o; }
	}

	public partial class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool m_active = true, m_isAsset, m_dontDestroy;
		/// <summary>The root of an Instantiate copy: a prefab's inspector wires nothing above it.</summary>
		internal bool m_instanceRoot;
		/// <summary>Stands for an object whose prefab/scene asset is missing (README, placeholder rules).</summary>
		public bool isPlaceholder;
		/// <summary>Set when its prefab data names its components: it carries those and no others.</summary>
		internal bool m_dataComponents;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			m_name = name;
			m_isAsset = asset;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }
		/// <summary>Active itself and all its parents, and part of the scene (assets are never active).</summary>
		public bool activeInHierarchy { get { return ActiveChain && !transform.root.gameObject.m_isAsset && !m_destroyed; } }
		internal bool ActiveChain { get { for (var t = transform; t != null; t = t.m_parent) if (!t.gameObject.m_active) return false; return true; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_active == value || m_destroyed) return;
			m_active = value;
			EngineLoop.SyncTree(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (Type req in Required(type))
				if (req != null && Raw(req) == null) AddComponent(req);
			var c = (Component)Cloner.New(type);
			c.gameObject = this;
			comps.Add(c);
			// Unity's serializer leaves a script's public lists and arrays empty, never null.
			if (c is MonoBehaviour)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.GetValue(c) == null && !f.IsInitOnly && (f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			if (isPlaceholder && c is MonoBehaviour) Placeholder.FillFields(c);
			if (c is MonoBehaviour mb) EngineLoop.Sync(mb);
			return c;
		}

		// [RequireComponent(typeof(X))] on the script: X is added first.
		static IEnumerable<Type> Required(Type type) { return type.GetCustomAttributes<RequireComponent>(true).Select(a => a.m_Type0); }

		internal Component Raw(Type type) { foreach (var c in comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c; return null; }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component c = Raw(type);
			// On a blank placeholder the prefab is taken to carry any component the code asks for.
			if (c == null && isPlaceholder && !m_dataComponents && !m_destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !Placeholder.AddedByCaller(type)) c = AddComponent(type);
			return c;
		}
		public Component GetComponent(string type) { Type t = Cloner.TypeByName(type); return t == null ? null : GetComponent(t); }
		public T[] GetComponents<T>() { return comps.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return comps.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || ActiveChain) Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !g.m_active) return;
			list.AddRange(g.GetComponents<T>());
			foreach (var ch in g.transform.m_children) Collect(ch.gameObject, list, includeInactive);
		}

		// ---- finding ----
		/// <summary>The active scene object of that name; a name no object has gives a new blank placeholder,
		/// as if the scene held it (except an Instantiate copy's "(Clone)" name, which no scene holds).</summary>
		public static GameObject Find(string name)
		{
			foreach (var g in EngineLoop.objects) if (g.m_name == name && g.activeInHierarchy) return g;
			if (name.EndsWith("(Clone)") || EngineLoop.objects.Any(g => g.m_name == name && !g.m_destroyed && !g.transform.root.gameObject.m_isAsset)) return null;
			return new GameObject(name) { isPlaceholder = true };
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		// ---- messages ----
		/// <summary>Calls methodName (with value when it takes one parameter) on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		bool Deliver(string methodName, object value)
		{
			bool any = false;
			foreach (var mb in comps.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.m_destroyed) continue;
				MethodInfo m = EngineLoop.FindMethod(mb.GetType(), methodName, 1) ?? EngineLoop.FindMethod(mb.GetType(), methodName, 0);
				if (m == null) continue;
				any = true;
				// A message that is a coroutine (returns IEnumerator) runs as one, as Unity starts it.
				if (EngineLoop.Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			return any;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; if (this is MonoBehaviour mb) EngineLoop.Sync(mb); }
		}
	}

	public partial class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 f = worldPosition - position;
			if (f.sqrMagnitude < 1e-12f) return;
			f = f.normalized;
			Vector3 r = Vector3.Cross(Vector3.up, f);
			if (r.sqrMagnitude < 1e-12f) r = Vector3.Cross(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// rotation matrix with columns r, u, f -> quaternion
			float m00 = r.x, m11 = u.y, m22 = f.z, tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0) { float s = (float)Math.Sqrt(tr + 1) * 2; q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
			else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
			else if (m11 > m22) { float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s); }
			else { float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s); }
			rotation = q;
		}

		// ---- hierarchy ----
		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Transform p = value;
				if (p == m_parent) return;
				for (var a = p; a != null; a = a.m_parent) if (a == this) return;   // no cycles
				Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
				Link(p);
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				EngineLoop.SyncTree(gameObject);
			}
		}
		internal void Link(Transform p)
		{
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
		}
		public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public void DetachChildren() { foreach (var c in m_children.ToArray()) c.parent = null; }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		/// <summary>Child by name or "a/b" path (inactive children too). On a placeholder a missing child is made as a blank placeholder.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.m_children.FirstOrDefault(c => c.gameObject.m_name == part);
				if (next == null && t.gameObject.isPlaceholder) next = Placeholder.Child(t.gameObject, part).transform;
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
	}

	/// <summary>The placeholder rules (README) for objects whose prefab/scene assets are missing.</summary>
	internal static class Placeholder
	{
		[ThreadStatic] static List<Type> filling;

		internal static GameObject Child(GameObject parent, string name)
		{
			var g = new GameObject(name, parent.transform.root.gameObject.m_isAsset) { isPlaceholder = true, layer = parent.layer };
			g.transform.Link(parent.transform);
			return g;
		}

		static readonly Dictionary<Module, (HashSet<int> stored, HashSet<int> read)> fieldUse = new Dictionary<Module, (HashSet<int>, HashSet<int>)>();
		static Dictionary<short, OpCode> opCodes;

		/// <summary>True when some code of the field's module stores a value other than null in it (or passes it by ref),
		/// so the script fills it at run time, or when no code reads it: either way the prefab's inspector left it empty.</summary>
		static bool AssignedByCode(FieldInfo f)
		{
			lock (fieldUse)
			{
				if (!fieldUse.TryGetValue(f.Module, out var use)) fieldUse[f.Module] = use = Uses(f.Module);
				return use.stored.Contains(f.MetadataToken) || !use.read.Contains(f.MetadataToken);
			}
		}

		/// <summary>Calls visit(method, its IL, op, operand offset, previous op) for each instruction of each method of the module.</summary>
		static void Walk(Module module, Action<MethodBase, byte[], OpCode, int, short> visit)
		{
			opCodes = opCodes ?? typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(x => (OpCode)x.GetValue(null)).ToDictionary(o => o.Value);
			Type[] types;
			try { types = module.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
			foreach (MethodBase m in types.SelectMany(t => t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all))))
			{
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				short prev = 0;
				for (int i = 0; il != null && i < il.Length;)
				{
					short v = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
					if (!opCodes.TryGetValue(v, out OpCode op)) break;
					i += op.Size;
					try { visit(m, il, op, i, prev); } catch (ArgumentException) { }
					switch (op.OperandType)
					{
						case OperandType.InlineNone: break;
						case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
						case OperandType.InlineVar: i += 2; break;
						case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
						case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
						default: i += 4; break;
					}
					prev = op.Value;
				}
			}
		}

		static Type[] Generic(MethodBase m, bool ofMethod) { return ofMethod ? (m.IsGenericMethod ? m.GetGenericArguments() : null) : (m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null); }

		static (HashSet<int>, HashSet<int>) Uses(Module module)
		{
			var stored = new HashSet<int>();
			var read = new HashSet<int>();
			Walk(module, (m, il, op, i, prev) =>
			{
				bool store = (op == OpCodes.Stfld && prev != OpCodes.Ldnull.Value) || op == OpCodes.Ldflda;
				if (!store && op != OpCodes.Ldfld) return;
				FieldInfo f = module.ResolveField(BitConverter.ToInt32(il, i), Generic(m, false), Generic(m, true));
				if (f.Module == module) (store ? stored : read).Add(f.MetadataToken);
			});
			return (stored, read);
		}

		static readonly Dictionary<Module, HashSet<(MethodBase, string, Type)>> componentCalls = new Dictionary<Module, HashSet<(MethodBase, string, Type)>>();

		/// <summary>True when the game's method asking for the component adds it itself too (if (GetComponent&lt;T&gt;() == null)
		/// AddComponent&lt;T&gt;()): there the code creates it at run time, so the placeholder is not taken to carry it.</summary>
		internal static bool AddedByCaller(Type type)
		{
			MethodBase caller = new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod()).FirstOrDefault(m => m != null && m.Module != typeof(GameObject).Module);
			if (caller == null) return false;
			lock (fieldUse)
			{
				if (!componentCalls.TryGetValue(caller.Module, out var set)) componentCalls[caller.Module] = set = ComponentCalls(caller.Module);
				return set.Contains((caller, "GetComponent", type)) && set.Contains((caller, "AddComponent", type));
			}
		}

		/// <summary>(method, "GetComponent" or "AddComponent", T) for each generic GetComponent&lt;T&gt;/AddComponent&lt;T&gt; call in the module.</summary>
		static HashSet<(MethodBase, string, Type)> ComponentCalls(Module module)
		{
			var set = new HashSet<(MethodBase, string, Type)>();
			Walk(module, (m, il, op, i, prev) =>
			{
				if (op != OpCodes.Call && op != OpCodes.Callvirt) return;
				var mi = module.ResolveMethod(BitConverter.ToInt32(il, i), Generic(m, false), Generic(m, true)) as MethodInfo;
				if (mi != null && mi.IsGenericMethod && (mi.DeclaringType == typeof(GameObject) || mi.DeclaringType == typeof(Component)) && (mi.Name == "GetComponent" || mi.Name == "AddComponent"))
					set.Add((m, mi.Name, mi.GetGenericArguments()[0]));
			});
			return set;
		}

		/// <summary>A script added to a placeholder gets the child named after the field (a blank placeholder where its
		/// data names none) for each null public GameObject/Component field, as the prefab's inspector would have wired it. A type already being filled
		/// further up (a cycle), [NonSerialized] fields, fields the game's code assigns itself (its run-time state) or never
		/// reads (see AssignedByCode) and nesting deeper than 4 scripts are left null.</summary>
		internal static void FillFields(Component c)
		{
			filling = filling ?? new List<Type>();
			if (filling.Count >= 4) return;
			filling.Add(c.GetType());
			try
			{
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					Type ft = f.FieldType;
					if (AssignedByCode(f)) continue;
					// [NonSerialized] fields are not in the prefab, so the inspector never wired them.
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) continue;
					if (!Object.Dead(f.GetValue(c) as Object)) continue;
					// A back-reference: the component of that type on an object above this one within the same copy, as the prefab wires it.
					Component up = null;
					for (Transform p = c.gameObject.m_instanceRoot ? null : c.transform.parent; p != null && up == null && typeof(Component).IsAssignableFrom(ft); p = p.gameObject.m_instanceRoot ? null : p.parent) up = p.gameObject.Raw(ft);
					if (up != null) { f.SetValue(c, up); continue; }
					if (filling.Contains(ft)) continue;
					if (ft != typeof(GameObject) && ft != typeof(Transform) && (ft.IsAbstract || ft == typeof(Component))) continue;
					f.SetValue(c, Blank(c.gameObject, f.Name, ft));
				}
			}
			finally { filling.RemoveAt(filling.Count - 1); }
		}

		// The placeholder's child at that path (made blank where missing), as the type wants it: the GameObject, or its
		// component of that type (its Transform for Transform).
		internal static object Blank(GameObject parent, string path, Type type)
		{
			GameObject g = parent.transform.Find(path).gameObject;
			return type == typeof(GameObject) ? g : (object)(g.Raw(type) ?? g.AddComponent(type));
		}
	}

	/// <summary>Instantiate: copies a hierarchy with its components' serialized state; references into the copied
	/// hierarchy are pointed at the copies.</summary>
	internal static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Dictionary<string, Type> byName = new Dictionary<string, Type>();

		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		internal static Type TypeByName(string name)
		{
			lock (byName)
			{
				if (!byName.TryGetValue(name, out Type t))
					byName[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
						.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				return t;
			}
		}

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.ShallowCopy();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, null, map);
			root.m_instanceRoot = true;
			root.m_name = src.m_name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			foreach (var kv in map.ToArray())
				if (kv.Key is Component oc && !(oc is Transform)) CopyFields(oc, kv.Value, oc.GetType(), map, 0);
			EngineLoop.SyncTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(src.m_name) { isPlaceholder = src.isPlaceholder, m_dataComponents = src.m_dataComponents, tag = src.tag, layer = src.layer };
			g.m_active = src.m_active;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) g.transform.Link(parent);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.comps)
			{
				if (c is Transform || c.m_destroyed) continue;
				var cc = (Component)New(c.GetType());
				cc.gameObject = g;
				if (c is Behaviour b) ((Behaviour)cc).m_enabled = b.m_enabled;
				g.comps.Add(cc);
				map[c] = cc;
			}
			foreach (var ch in src.transform.m_children) CopyTree(ch.gameObject, g.transform, map);
			return g;
		}

		// Unity copies serialized fields: public or [SerializeField], not [NonSerialized]. The engine stand-in's own
		// classes keep their state in private fields, so all their fields count as serialized. A delegate field of a
		// component is not serialized; inside a handler object (a plain class, as NGUI's EventDelegate) a callback
		// whose target is a script is kept, bound to the copy when the script is in the copied hierarchy.
		static bool Serialized(FieldInfo f, Type declaring)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType) && typeof(Component).IsAssignableFrom(declaring)) return false;
			return declaring.Assembly == engine || f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeFieldAttribute");
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, t) && Copy(f.GetValue(from), map, depth, out object v)) f.SetValue(to, v);
		}

		// Copies one value; false when Unity would not serialize it (the copy keeps its own initial value).
		// Plain objects are copied once each (map), so shared and cyclic references stay shared in the copy.
		static bool Copy(object v, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { if (map.TryGetValue(o, out object m)) result = m; return true; }
			if (map.TryGetValue(v, out object done)) { result = done; return true; }
			if (depth > 8) return false;
			Type t = v.GetType();
			if (v is Delegate d)
			{
				var parts = new List<Delegate>();
				foreach (Delegate p in d.GetInvocationList())
				{
					if (p.Target == null) parts.Add(p);
					else if (p.Target is Object target) parts.Add(Delegate.CreateDelegate(p.GetType(), map.TryGetValue(target, out object mt) ? mt : target, p.Method));
					else return false;
				}
				result = Delegate.Combine(parts.ToArray());
				return true;
			}
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { if (!Copy(a.GetValue(i), map, depth + 1, out object e)) return false; na.SetValue(e, i); }
				result = map[v] = na; return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) { if (!Copy(item, map, depth + 1, out object e)) return false; nl.Add(e); }
				result = map[v] = nl; return true;
			}
			bool serializable = t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System");
			if (!serializable) return false;
			object n = map[v] = New(t);
			CopyFields(v, n, t, map, depth + 1);
			result = n; return true;
		}
	}
}
