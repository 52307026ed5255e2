// Stand-in for the Unity engine: the device. SystemInfo and iPhoneSettings hold what the host sets;
// the touch-screen keyboard takes what the host types; AndroidJavaObject records each call (the
// host prints it) and returns a plain value.
using System;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		public static string deviceModel { get { return Host.deviceModel; } }
		public static string deviceName { get { return Host.deviceName; } }
	}

	public enum iPhoneGeneration { Unknown, iPhone4, iPhone4S, iPhone5, iPad2Gen, iPad3Gen, iPad4Gen, iPadMini1Gen }

	public sealed class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return Host.iPhoneGeneration; } }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public sealed class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		public string text;

		public static bool visible { get { return open != null; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			open = new TouchScreenKeyboard { text = text };
			Host.Print("keyboard", "opened (" + keyboardType + ")");
			return open;
		}
	}

	public class AndroidJavaObject
	{
		private readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			description = className;
			Host.Print("android", "new " + className + "(" + Join(args) + ")");
		}

		internal AndroidJavaObject(string description, bool quiet) { this.description = description; }

		internal static string Join(object[] args)
		{
			return args == null ? "" : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
		}

		/// <summary>
		/// Each call gives back a fixed value (a new object that only records further calls, an
		/// empty string, or the type's default), unlike Unity, which calls into Java and returns
		/// Java's result.
		/// </summary>
		private static T Plain<T>(string description)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(description, true);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}

		private T Record<T>(string what, string methodName, object[] args)
		{
			string call = description + what + methodName + "(" + Join(args) + ")";
			Host.Print("android", call);
			return Plain<T>(call);
		}

		public void Call(string methodName, params object[] args) { Record<object>(".", methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Record<ReturnType>(".", methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Record<ReturnType>(".", methodName, args); }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Host.Print("android", description + "." + fieldName);
			return Plain<FieldType>(description + "." + fieldName);
		}

		public override string ToString() { return description; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
