// Stands in for the Android launcher activity behind AndroidJavaObject: it answers from a key=value
// file, launcher.txt beside the program unless a caller points it at its own.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "launcher.txt");

		public T Call<T>(string method, params object[] args)
		{
			string key = args.Length > 0 ? (string)args[0] : method;
			return (T)(object)File.ReadAllLines(file).Select(line => line.Split('=', 2)).Where(pair => pair[0] == key).Select(pair => pair[1]).FirstOrDefault();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string field) where T : new()
		{
			return new T();
		}
	}
}
