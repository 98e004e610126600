// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no Java VM here and
// no ads SDK behind it, so a static field reads as its default and a call only prints what it was asked.
using System;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T GetStatic<T>(string fieldName) { return default(T); }

		public void Call(string methodName, params object[] args)
		{
			Runtime.Print("Android: " + className + "." + methodName + " (no Java VM)");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
