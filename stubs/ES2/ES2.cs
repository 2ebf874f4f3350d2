// Stand-in for the ES2 save library: each value is kept as text in its own file under
// Application.persistentDataPath/ES2. The path's parameters after '?' (encrypt, password) are
// ignored: values are stored plainly.
using System;
using System.IO;
using UnityEngine;

public static class ES2
{
	static string FilePath(string path)
	{
		string folder = Path.Combine(Application.persistentDataPath, "ES2");
		Directory.CreateDirectory(folder);
		return Path.Combine(folder, path.Split('?')[0]);
	}

	public static bool Exists(string path) { return File.Exists(FilePath(path)); }

	public static void Save<T>(T param, string path) { File.WriteAllText(FilePath(path), Convert.ToString(param, System.Globalization.CultureInfo.InvariantCulture)); }

	public static T Load<T>(string path) { return (T)Convert.ChangeType(File.ReadAllText(FilePath(path)), typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
}
