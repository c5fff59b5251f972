// Stand-in for the Parse SDK's ParseFile: bytes stored in the local store's files/ folder; Url is a file:// URL.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseFile
	{
		readonly byte[] bytes;
		bool saved;

		// Before saving: the name given; after: the store's unique name, as the service gives.
		public string Name { get; private set; }

		public ParseFile(string name, Stream data)
		{
			Name = name;
			MemoryStream copy = new MemoryStream();
			data.CopyTo(copy);
			bytes = copy.ToArray();
		}

		internal ParseFile(string storedName) { Name = storedName; saved = true; }

		public Uri Url { get { return saved ? new Uri(ParseStore.FilePath(Name)) : null; } }

		public Task SaveAsync()
		{
			return Task.Run(() =>
			{
				string stored = Guid.NewGuid().ToString("N") + "-" + Name;
				lock (ParseStore.Lock)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(ParseStore.FilePath(stored)));
					File.WriteAllBytes(ParseStore.FilePath(stored), bytes);
				}
				Name = stored;
				saved = true;
			});
		}
	}
}
