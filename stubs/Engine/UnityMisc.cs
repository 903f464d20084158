// Stand-in for assorted Unity engine types: RuntimePlatform, RequireComponent, GUIStyle, TextureFormat,
// and the Android bridge (AndroidJavaClass/AndroidJavaObject), whose calls do nothing and return defaults.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public enum TextureFormat { RGB24 = 3 }

	// No Java VM here: objects are empty, calls do nothing, reads give the type's default (a Java object read is an empty object).
	public class AndroidJavaObject
	{
		protected AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
