// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject/AndroidJavaClass. This is no Android device: calls do nothing and answer default values (a static call is printed, as OpenURL is).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private string mClassName;

		public AndroidJavaObject(string className, params object[] args) { mClassName = className; }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { Console.WriteLine("AndroidJava: " + mClassName + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
