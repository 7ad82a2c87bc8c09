// A plain stand-in for the Unity engine, which does not run here: only the members this project
// calls, with no rendering and no scenes. AndroidJavaObject and AndroidJavaClass reach the C#
// stand-in class that has the Java class's full name (see JavaPlugin.cs) instead of Java.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// No scene is ever loaded here, so this only marks the object as kept.
		/// </summary>
		public bool keptOnLoad { get; private set; }

		public static void DontDestroyOnLoad(Object target)
		{
			target.keptOnLoad = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		static List<GameObject> _objects = new List<GameObject>();

		List<Component> _components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			_objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return _objects.Find(gameObject => gameObject.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			_components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in _components) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null);
				}
			}
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		Type _type;
		object _instance;

		public AndroidJavaObject(string className, params object[] args)
		{
			_type = FindClass(className);
			_instance = Activator.CreateInstance(_type, Unwrap(args));
		}

		internal AndroidJavaObject(Type type, object instance)
		{
			_type = type;
			_instance = instance;
		}

		internal static Type FindClass(string className)
		{
			return typeof(AndroidJavaObject).Assembly.GetType(className, true);
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Wrap<T>(Invoke(methodName, args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Wrap<T>(Invoke(methodName, args));
		}

		/// <summary>
		/// Releases the reference; a later call throws.
		/// </summary>
		public void Dispose()
		{
			_type = null;
			_instance = null;
		}

		object Invoke(string methodName, object[] args)
		{
			object[] values = Unwrap(args);
			MethodInfo method = _type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
			if (method == null) {
				throw new MissingMethodException(_type.FullName, methodName);
			}
			return method.Invoke(method.IsStatic ? null : _instance, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		static object[] Unwrap(object[] args)
		{
			return args.Select(arg => arg is AndroidJavaObject ? ((AndroidJavaObject)arg)._instance : arg).ToArray();
		}

		static T Wrap<T>(object result)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)(result == null ? null : new AndroidJavaObject(result.GetType(), result));
			}
			return (T)result;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindClass(className), null)
		{
		}
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// A blank image: the PNG signature and an IHDR chunk with the size.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
			BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
			BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
			return png;
		}
	}

	public static class ScreenCapture
	{
		public const int ScreenWidth = 1280;
		public const int ScreenHeight = 720;

		public static Texture2D CaptureScreenshotAsTexture()
		{
			return new Texture2D(ScreenWidth, ScreenHeight);
		}
	}
}
