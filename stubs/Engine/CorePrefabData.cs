// Stand-in for what the missing prefab and scene assets hold beside their art: the values the game's code reads and
// never sets. One JSON file a prefab, Resources/<path>.json at the repo's root, applied to the blank placeholder that
// Resources.Load makes (README, placeholder rules). Its keys, applied in the file's order:
//   "like": a path (or list of paths) whose data applies first, so a value shared by several prefabs stands once;
//   "tag", "layer", "position" [x, y, z]; "children": { name: data } for named children (made blank where missing);
//   "skeleton": { "animations": { name: [data events raised before "end"] }, "bones": [names], "loop": true }, the
//   first animation being the one the skeleton starts on (looping if "loop");
//   "components": { type: { field: value } }: the components it carries (and no others: GetComponent adds none), with
//   field values: a number, string, enum name or [x, y, z]; for a list or array of
//   engine objects the number of blank items; for an object field the path of the child that carries it ("." itself).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabData
	{
		internal static void Apply(GameObject g, string path)
		{
			string file = Path.Combine(Application.RepoRoot, "Resources", path + ".json");
			if (!File.Exists(file)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) Apply(g, doc.RootElement);
		}

		static void Apply(GameObject g, JsonElement data)
		{
			foreach (JsonProperty p in data.EnumerateObject())
				switch (p.Name)
				{
					case "like":
						foreach (JsonElement like in p.Value.ValueKind == JsonValueKind.Array ? p.Value.EnumerateArray().ToArray() : new[] { p.Value }) Apply(g, like.GetString());
						break;
					case "tag": g.tag = p.Value.GetString(); break;
					case "layer": g.layer = p.Value.GetInt32(); break;
					case "position": g.transform.localPosition = (Vector3)Value(p.Value, typeof(Vector3), g, null); break;
					case "children":
						foreach (JsonProperty c in p.Value.EnumerateObject()) Apply(g.transform.Find(c.Name).gameObject, c.Value);
						break;
					case "skeleton":
						var skeleton = (SkeletonAnimation)Component(g, typeof(SkeletonAnimation));
						skeleton.loop = p.Value.TryGetProperty("loop", out JsonElement loop) && loop.GetBoolean();
						skeleton.skeletonData = new Spine.SkeletonData(
							p.Value.GetProperty("animations").EnumerateObject().Select(a => new KeyValuePair<string, string[]>(a.Name, a.Value.EnumerateArray().Select(e => e.GetString()).ToArray())).ToList(),
							p.Value.TryGetProperty("bones", out JsonElement bones) ? bones.EnumerateArray().Select(b => b.GetString()).ToList() : new List<string>());
						break;
					case "components":
						g.m_dataComponents = true;
						foreach (JsonProperty c in p.Value.EnumerateObject())
						{
							Component comp = Component(g, Cloner.TypeByName(c.Name) ?? throw new ArgumentException("No component type " + c.Name));
							foreach (JsonProperty f in c.Value.EnumerateObject())
							{
								FieldInfo field = comp.GetType().GetField(f.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new ArgumentException("No field " + c.Name + "." + f.Name);
								field.SetValue(comp, Value(f.Value, field.FieldType, g, f.Name));
							}
						}
						break;
					default: throw new ArgumentException("Unknown prefab data key " + p.Name);
				}
		}

		static Component Component(GameObject g, Type type) { return g.Raw(type) ?? g.AddComponent(type); }

		// The object itself (".") or the child at that path, as the type wants it (Placeholder.Blank).
		static object Child(GameObject owner, string path, Type t)
		{
			return path != "." ? Placeholder.Blank(owner, path, t) : t == typeof(GameObject) ? owner : (object)Component(owner, t);
		}

		static object Value(JsonElement v, Type t, GameObject owner, string name)
		{
			if (t == typeof(string)) return v.GetString();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return Convert.ChangeType(v.ToString(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector3)) { float[] a = v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) return Child(owner, v.GetString(), t);
			Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
			if (v.ValueKind == JsonValueKind.Number)
				for (int i = 0; i < v.GetInt32(); i++) items.Add(Child(owner, name + i, et));
			else foreach (JsonElement e in v.EnumerateArray()) items.Add(Value(e, et, owner, name));
			if (!t.IsArray) return items;
			Array array = Array.CreateInstance(et, items.Count);
			items.CopyTo(array, 0);
			return array;
		}
	}
}
