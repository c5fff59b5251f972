// Stand-in for the Parse SDK's ParseUser: users in the local store's _User class; the current user's id is
// kept in the game's data folder (Application.persistentDataPath), so it survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseUser : ParseObject
	{
		internal const string UserClass = "_User";
		static ParseUser current;
		static string currentKey;

		public ParseUser() : base(UserClass) { }

		public string Username
		{
			get { return data.TryGetValue("username", out object v) ? v as string : null; }
			set { data["username"] = value; }
		}

		public string Email
		{
			get { return data.TryGetValue("email", out object v) ? v as string : null; }
			set { data["email"] = value; }
		}

		// The store keeps only a hash of it.
		public string Password { private get; set; }

		static string Hash(string password) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? string.Empty))); }

		static string CurrentUserFile { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "cloud-current-user"); } }

		// Read lazily: a changed data folder or store gives the state kept there.
		public static ParseUser CurrentUser
		{
			get
			{
				lock (ParseStore.Lock)
				{
					string file = CurrentUserFile, key = file + "|" + ParseStore.Root;
					if (key != currentKey)
					{
						currentKey = key;
						current = File.Exists(file) ? ParseObject.Load(UserClass, File.ReadAllText(file).Trim()) as ParseUser : null;
					}
					return current;
				}
			}
		}

		static void SetCurrent(ParseUser user)
		{
			string file = CurrentUserFile;
			if (user == null)
			{
				if (File.Exists(file))
					File.Delete(file);
			}
			else
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllText(file, user.ObjectId);
			}
			current = user;
			currentKey = file + "|" + ParseStore.Root;
		}

		static IEnumerable<ParseUser> AllUsers()
		{
			return ParseStore.Ids(UserClass).Select(id => ParseObject.Load(UserClass, id) as ParseUser).Where(u => u != null);
		}

		// Refuses a taken username or e-mail with "400 Bad Request"; otherwise stores the user and makes it current.
		public Task SignUpAsync()
		{
			return Task.Run(() =>
			{
				lock (ParseStore.Lock)
				{
					foreach (ParseUser u in AllUsers())
					{
						if (u.Username == Username)
							throw new ParseException("400 Bad Request: username " + Username + " already taken");
						if (Email != null && string.Equals(u.Email, Email, StringComparison.OrdinalIgnoreCase))
							throw new ParseException("400 Bad Request: the email address " + Email + " has already been taken");
					}
					data["password"] = Hash(Password);
					Save();
					SetCurrent(this);
				}
			});
		}

		// A wrong name or password faults with "404 Not Found".
		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			return Task.Run(() =>
			{
				lock (ParseStore.Lock)
				{
					string hash = Hash(password);
					ParseUser user = AllUsers().FirstOrDefault(u => u.Username == username && u.data.TryGetValue("password", out object p) && (p as string) == hash);
					if (user == null)
						throw new ParseException("404 Not Found: invalid login parameters");
					SetCurrent(user);
					return user;
				}
			});
		}

		public static void LogOut()
		{
			lock (ParseStore.Lock)
				SetCurrent(null);
		}
	}
}
