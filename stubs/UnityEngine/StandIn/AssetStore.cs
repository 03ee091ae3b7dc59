// Stand-in for the Unity engine's asset loading behind Resources: files under the Resources folder beside
// the game's assembly, by path without extension, case-insensitive. .txt/.json/.bytes are TextAssets,
// .asset a ScriptableObject and .prefab a GameObject tree, both from JSON (DESIGN.md "Formats in
// src/Resources"). Art that has no file loads as a blank placeholder. Loaded assets are cached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.StandIn
{
	internal static class AssetStore
	{
		static readonly Type[] artTypes =
		{
			typeof(Sprite), typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Font), typeof(Material), typeof(GUISkin),
		};
		static Dictionary<string, List<string>> index;                     // lower-case path without extension -> files
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static Dictionary<string, List<string>> Index
		{
			get
			{
				if (index != null) return index;
				index = new Dictionary<string, List<string>>();
				if (!Directory.Exists(Root)) return index;
				foreach (string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
				{
					if (file.EndsWith(".meta")) continue;
					string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
					string key = Key(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
					if (!index.TryGetValue(key, out List<string> files)) index[key] = files = new List<string>();
					files.Add(file);
				}
				return index;
			}
		}

		static string Key(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

		internal static void Clear()
		{
			foreach (Object o in cache.Values)
			{
				if (o is GameObject go) Runner.MarkDestroyed(go);
				else o.destroyed = true;
			}
			cache.Clear();
		}

		internal static Object Load(string path, Type type)
		{
			string key = Key(path);
			if (Index.TryGetValue(key, out List<string> files))
				foreach (string file in files)
				{
					Object o = LoadFile(file);
					if (type.IsInstanceOfType(o)) return o;
					if (o is GameObject go && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) != null) return go.GetComponent(type);
				}
			// For an art type with no matching file, this gives a cached blank placeholder named
			// after the last path part, where Unity's Resources.Load returns null.
			if (Array.IndexOf(artTypes, type) < 0) return null;
			string cacheKey = key + "|" + type.FullName;
			if (!cache.TryGetValue(cacheKey, out Object art))
			{
				art = (Object)Activator.CreateInstance(type, true);
				art.name = path.Substring(path.LastIndexOf('/') + 1);
				cache[cacheKey] = art;
			}
			return art;
		}

		// Everything in the folder at path (and below it).
		internal static Object[] LoadAll(string path, Type type)
		{
			string key = Key(path);
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, List<string>> e in Index)
			{
				if (key != "" && e.Key != key && !e.Key.StartsWith(key + "/")) continue;
				// With an art type, every indexed path under the folder yields an object, a
				// placeholder where its file is not of that type, whereas Unity's LoadAll returns
				// only assets of that type.
				Object o = Load(e.Key, type);
				if (o != null) found.Add(o);
			}
			return found.ToArray();
		}

		static Object LoadFile(string file)
		{
			if (cache.TryGetValue(file, out Object o)) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".prefab":
					o = LoadPrefab(file, name);
					break;
				case ".asset":
					o = LoadScriptableObject(file, name);
					break;
				default:
					o = new TextAsset(File.ReadAllBytes(file)) { name = name };
					break;
			}
			cache[file] = o;
			return o;
		}

		// {"type": "Full.TypeName", "fields": {...}}; Awake and OnEnable run after the fields are set.
		static Object LoadScriptableObject(string file, string name)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), Options))
			{
				JsonElement root = doc.RootElement;
				ScriptableObject so = (ScriptableObject)Serialization.New(Runner.FindType(root.GetProperty("type").GetString()));
				so.name = name;
				cache[file] = so;
				if (root.TryGetProperty("fields", out JsonElement fields)) Serialization.SetMembers(so, fields, null);
				Serialization.FillNulls(so);
				Runner.SendMessageTo(so, "Awake");
				Runner.SendMessageTo(so, "OnEnable");
				return so;
			}
		}

		static JsonDocumentOptions Options { get { return new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }; } }

		// A template: outside the world, never gets lifecycle calls; Instantiate copies it into the scene.
		// The root is named after the file, as in Unity.
		static Object LoadPrefab(string file, string name)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), Options))
			{
				List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root;
				Runner.makingTemplates++;
				try
				{
					root = Node(doc.RootElement, null, name, pending);
					cache[file] = root;
					foreach (var p in pending) Serialization.SetMembers(p.Key, p.Value, root);
					foreach (GameObject go in Runner.TreeOf(root))
						foreach (Component c in go.components) Serialization.FillNulls(c);
				}
				finally { Runner.makingTemplates--; }
				return root;
			}
		}

		static GameObject Node(JsonElement node, Transform parent, string name, List<KeyValuePair<Component, JsonElement>> pending)
		{
			GameObject go = new GameObject(name ?? Str(node, "name", "GameObject"));
			Transform t = go.transform;
			if (parent != null) t.SetParent(parent, false);
			go.tag = Str(node, "tag", "Untagged");
			if (node.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
			if (node.TryGetProperty("position", out JsonElement pos)) t.localPosition = (Vector3)Serialization.Value(pos, typeof(Vector3), null);
			if (node.TryGetProperty("rotation", out JsonElement rot))
				t.localRotation = rot.ValueKind == JsonValueKind.Array
					? Quaternion.Euler((Vector3)Serialization.Value(rot, typeof(Vector3), null))
					: Quaternion.Euler(0f, 0f, rot.GetSingle());
			if (node.TryGetProperty("scale", out JsonElement scale)) t.localScale = (Vector3)Serialization.Value(scale, typeof(Vector3), null);
			if (node.TryGetProperty("components", out JsonElement comps))
				foreach (JsonElement c in comps.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type type = Runner.FindType(typeName);
					// An unknown component type is logged and skipped, so the object still loads
					// without that component.
					if (type == null) { Console.WriteLine("Resources: unknown component type " + typeName); continue; }
					Component added = go.AddComponent(type);
					if (added != null && c.TryGetProperty("fields", out JsonElement fields)) pending.Add(new KeyValuePair<Component, JsonElement>(added, fields));
				}
			if (node.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Node(child, go.transform, null, pending);
			if (node.TryGetProperty("active", out JsonElement active) && !active.GetBoolean()) go.SetActive(false);
			return go;
		}

		static string Str(JsonElement node, string name, string otherwise)
		{
			return node.TryGetProperty(name, out JsonElement v) ? v.GetString() : otherwise;
		}
	}
}
