/*
 * Forwards push-notification callbacks to the shared JalsatoPushNotificationReceiver and reads its
 * registration id. The obsolete static methods instead call the Java PushNotificationPlugin
 * singleton directly. Each of those calls gets the singleton through getInstance and wraps the
 * class and instance handles in using blocks, so the JNI references are released as soon as the
 * call returns.
 */
using UnityEngine;
using System;

namespace Jalsato
{
	/// <summary>
	/// Thin wrapper over the Java PushNotificationPlugin singleton; callbacks are routed through
	/// the shared JalsatoPushNotificationReceiver.
	/// </summary>
	public class PushNotification
	{
		/// <summary>
		/// Static, so the three handlers are stored on the one shared receiver and replace whatever
		/// it held, whichever caller set them.
		/// </summary>
		public static void SetCallback(Action<string> onRegistered, Action<string> onMessage, Action<string> onError)
		{
			Debug.Log("Jalsato.PushNotification#SetCallback");

			JalsatoPushNotificationReceiver receiver = JalsatoPushNotificationReceiver.Receiver;
			receiver.SetCallback(onRegistered, onMessage, onError);
		}
		
		/// <summary>
		/// An instance property that still reads the shared receiver, so every PushNotification
		/// instance returns the same value.
		/// </summary>
		public string registrationId {
			get {
				JalsatoPushNotificationReceiver receiver = JalsatoPushNotificationReceiver.Receiver;
				return receiver.registrationId;
			}
		}
		
		[Obsolete]
		public static string Register()
		{
			Debug.Log("PushNotification#Register");
			
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.PushNotificationPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					// Returns whatever string the Java register method gives back, unchanged.
					return obj.Call<string>("register");
				}
			}
		}
		
		[Obsolete]
		public static void Unregister()
		{
			Debug.Log("PushNotification#Unregister");
			
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.PushNotificationPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					obj.Call("unregister");
				}
			}
		}
		
		[Obsolete]
		public static void TestMessage(string uid, string type, string act, string title, string resId, string iflag, string iToken)
		{
			Debug.Log("PushNotification#TestMessage");
			
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.PushNotificationPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					// The seven strings are passed positionally in exactly this order to the Java
					// testMessage method.
					obj.Call("testMessage", uid, type, act, title, resId, iflag, iToken);
				}
			}
		}
	}
}
