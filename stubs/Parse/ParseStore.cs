// Stand-in for the Parse cloud service: the store on this machine. One JSON file per object at
// <CLOUD_STORE_PATH>/<class>/<objectId>.json (default ~/.tapgame/cloud), saved files' bytes in files/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Parse
{
	internal static class ParseStore
	{
		internal static readonly object Lock = new object();

		internal static string Root
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("CLOUD_STORE_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tapgame", "cloud") : path;
			}
		}

		static string ObjectPath(string className, string objectId) { return Path.Combine(Root, className, objectId + ".json"); }

		internal static string FilePath(string name) { return Path.Combine(Root, "files", name); }

		internal static IEnumerable<string> Ids(string className)
		{
			string dir = Path.Combine(Root, className);
			return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(s => s, StringComparer.Ordinal).ToList() : new List<string>();
		}

		// The object's fields, or null when the store has no such object.
		internal static Dictionary<string, object> Read(string className, string objectId)
		{
			string path = ObjectPath(className, objectId);
			if (!File.Exists(path))
				return null;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				return (Dictionary<string, object>)FromJson(doc.RootElement);
		}

		internal static void Write(string className, string objectId, Dictionary<string, object> data)
		{
			string path = ObjectPath(className, objectId);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// Files are written as __type File objects holding only a name, where the Parse REST
			// encoding also carries a url.
			Dictionary<string, object> plain = data.ToDictionary(kv => kv.Key, kv => kv.Value is ParseFile f ? new Dictionary<string, object> { { "__type", "File" }, { "name", f.Name } } : kv.Value);
			File.WriteAllText(path, JsonSerializer.Serialize(plain, new JsonSerializerOptions { WriteIndented = true }));
		}

		static object FromJson(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Array: return e.EnumerateArray().Select(FromJson).ToList();
				case JsonValueKind.Object:
					// Only File is decoded here; other __type objects such as Date or Pointer stay
					// dictionaries, where the SDK gives DateTime or ParseObject.
					if (e.TryGetProperty("__type", out JsonElement t) && t.GetString() == "File")
						return new ParseFile(e.GetProperty("name").GetString());
					return e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value));
				default: return null;
			}
		}
	}
}
