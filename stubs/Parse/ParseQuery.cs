// Stand-in for the Parse SDK's ParseQuery<T>: equality filters over the local store's objects of one class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly List<KeyValuePair<string, object>> filters = new List<KeyValuePair<string, object>>();

		public ParseQuery(string className) { this.className = className; }

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			ParseQuery<T> q = new ParseQuery<T>(className);
			q.filters.AddRange(filters);
			q.filters.Add(new KeyValuePair<string, object>(key, value));
			return q;
		}

		// Faults with a ParseException when nothing matches.
		public Task<T> FirstAsync()
		{
			return Task.Run(() =>
			{
				// Matching here loads every stored object of the class in ordinal objectId order
				// and tests it locally, where the SDK sends the query to the service.
				lock (ParseStore.Lock)
					foreach (string id in ParseStore.Ids(className))
					{
						ParseObject obj = ParseObject.Load(className, id);
						if (obj != null && filters.All(f => obj.data.TryGetValue(f.Key, out object v) && Same(v, f.Value)))
							return (T)obj;
					}
				throw new ParseException("101 Object not found: no " + className + " matches the query");
			});
		}

		static bool Same(object a, object b)
		{
			if (Equals(a, b))
				return true;
			bool numbers = a != null && b != null && !(a is string) && !(b is string) && !(a is bool) && !(b is bool) && a is IConvertible && b is IConvertible;
			return numbers && Convert.ToDouble(a) == Convert.ToDouble(b);
		}
	}
}
