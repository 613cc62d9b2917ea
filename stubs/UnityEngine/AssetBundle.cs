// Stand-in for UnityEngine's AssetBundle (Unity is not rebuilt). A bundle here is this stand-in's own JSON format:
// {"name":"X","components":{"TypeName":{"field":value,...},...},"children":[{same shape},...]}
// mainAsset is that GameObject tree, made a prefab asset (Host.MakePrefab) before its components are added.
// Component types are found by name in the loaded assemblies; fields are filled with System.Text.Json; a texture
// field described as {"name":..,"width":..,"height":..} becomes a blank Texture2D of that name and size; other fields
// holding a UnityEngine.Object stay null.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public class AssetBundle
	{
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions {
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter(), new NoObjectConverter() }
		};

		Object m_mainAsset;

		public Object mainAsset { get { return m_mainAsset; } }

		// Objects taken from the bundle stay as they are; nothing else is held here.
		public void Unload(bool unloadAllLoadedObjects) {}

		internal static AssetBundle FromBytes(byte[] bytes)
		{
			JsonDocument doc;
			try {
				doc = JsonDocument.Parse(bytes);
			} catch (JsonException e) {
				Debug.LogError("The asset bundle is not in the stand-in format: " + e.Message);
				return null;
			}
			using (doc) {
				AssetBundle ab = new AssetBundle();
				ab.m_mainAsset = Build(doc.RootElement, null);
				return ab;
			}
		}

		static GameObject Build(JsonElement e, GameObject parent)
		{
			JsonElement name, comps, children;
			GameObject go = new GameObject(e.TryGetProperty("name", out name) ? name.GetString() : "New Game Object");
			if (parent == null) Host.MakePrefab(go);
			else go.transform.parent = parent.transform;
			if (e.TryGetProperty("components", out comps)) {
				foreach (JsonProperty c in comps.EnumerateObject()) {
					Type t = FindType(c.Name);
					if (t == null) {
						Debug.LogError("Asset bundle: no component type " + c.Name);
						continue;
					}
					Component comp = go.AddComponent(t);
					foreach (JsonProperty f in c.Value.EnumerateObject()) {
						FieldInfo fi = t.GetField(f.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
						if (fi != null) fi.SetValue(comp, f.Value.Deserialize(fi.FieldType, s_options));
					}
				}
			}
			if (e.TryGetProperty("children", out children)) {
				foreach (JsonElement child in children.EnumerateArray()) Build(child, go);
			}
			return go;
		}

		static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		class NoObjectConverter : JsonConverterFactory
		{
			public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }

			public override JsonConverter CreateConverter(Type t, JsonSerializerOptions options)
			{
				if (t == typeof(Texture) || t == typeof(Texture2D)) return (JsonConverter)Activator.CreateInstance(typeof(Blank<>).MakeGenericType(t));
				return (JsonConverter)Activator.CreateInstance(typeof(Null<>).MakeGenericType(t));
			}

			class Blank<T> : Null<T> where T : class
			{
				public override T Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions options)
				{
					JsonElement e = JsonElement.ParseValue(ref reader);
					JsonElement name, width, height;
					if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("width", out width) || !e.TryGetProperty("height", out height)) return null;
					Texture2D tex = new Texture2D(width.GetInt32(), height.GetInt32(), TextureFormat.ARGB32, false);
					if (e.TryGetProperty("name", out name)) tex.name = name.GetString();
					return tex as T;
				}
			}

			class Null<T> : JsonConverter<T> where T : class
			{
				public override T Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions options) { reader.Skip(); return null; }
				public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) { writer.WriteNullValue(); }
			}
		}
	}
}
