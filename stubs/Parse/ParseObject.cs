// Stand-in for the Parse SDK's ParseObject: fields kept in the local store (see ParseStore).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		public string ClassName { get; private set; }
		public string ObjectId { get; internal set; }
		internal Dictionary<string, object> data = new Dictionary<string, object>();

		public ParseObject(string className) { ClassName = className; }

		public object this[string key]
		{
			set { data[key] = value; }
		}

		// Throws KeyNotFoundException for a missing key, as the SDK does; stored numbers convert to T.
		public T Get<T>(string key)
		{
			object value = data[key];
			return value is T t ? t : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public Task SaveAsync()
		{
			return Task.Run(() => { lock (ParseStore.Lock) Save(); });
		}

		internal void Save()
		{
			if (ObjectId == null)
				ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
			ParseStore.Write(ClassName, ObjectId, data);
		}

		// Reloads the fields from the store, so a save made elsewhere is seen.
		public Task FetchAsync()
		{
			return Task.Run(() =>
			{
				lock (ParseStore.Lock)
					data = (ObjectId == null ? null : ParseStore.Read(ClassName, ObjectId)) ?? throw new ParseException("404 Not Found: object not found");
			});
		}

		public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className); }

		internal static ParseObject Load(string className, string objectId)
		{
			Dictionary<string, object> stored = ParseStore.Read(className, objectId);
			if (stored == null)
				return null;
			ParseObject obj = className == ParseUser.UserClass ? new ParseUser() : new ParseObject(className);
			obj.ObjectId = objectId;
			obj.data = stored;
			return obj;
		}
	}
}
