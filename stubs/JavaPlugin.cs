// A plain stand-in for the platform's Java plugin on Android, whose sign-in and social service
// cannot be had here. Its classes carry the Java names and Java-style members that the bridge
// calls through AndroidJavaObject; they keep their state in memory and answer the receivers at
// once, inside the call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace net.jalsato.asdk.unity
{
	/// <summary>
	/// UnitySendMessage to the receiver GameObject of that name, if there is one.
	/// </summary>
	static class UnityPlayer
	{
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			GameObject receiver = GameObject.Find(gameObjectName);
			if (receiver != null) {
				receiver.SendMessage(methodName, message);
			}
		}
	}

	public class JalsatoPlatformPlugin
	{
		static JalsatoPlatformPlugin _instance = new JalsatoPlatformPlugin();

		internal bool notificationEnabled = true;
		string _localUser;
		int _badgeValue;
		bool _localNotificationEnabled = true;
		bool _notificationsAtScreenBottom;

		public static JalsatoPlatformPlugin getInstance()
		{
			return _instance;
		}

		public void initialize()
		{
			signIn();
		}

		/// <summary>
		/// The key and secret stay opaque.
		/// </summary>
		public void initialize(string appId, string encryptedKey, string encryptedSecret, string jsonOptions, bool overrideSensitiveInformation)
		{
			Console.WriteLine("[java] initialize " + appId + " with options " + jsonOptions);
			signIn();
		}

		void signIn()
		{
			_localUser = "{\"id\":\"1001\",\"nickname\":\"LocalPlayer\"}";
		}

		public string getLocalUser()
		{
			return _localUser;
		}

		public string getSdkVersion()
		{
			return "1.0.0-standin";
		}

		public string getSdkBuild()
		{
			return "standin-1";
		}

		/// <summary>
		/// The new badge value is the number of unread push messages.
		/// </summary>
		public void updateBadgeValue(string receiver, string callbackId)
		{
			_badgeValue = PushNotificationPlugin.getInstance().unread;
			UnityPlayer.UnitySendMessage(receiver, "OnSuccess", callbackId + "," + _badgeValue);
		}

		public int getBadgeValue()
		{
			return _badgeValue;
		}

		public void setNotificationEnabled(bool isEnabled)
		{
			notificationEnabled = isEnabled;
		}

		public bool getLocalNotificationEnabled()
		{
			return _localNotificationEnabled;
		}

		public void setLocalNotificationEnabled(bool isEnabled)
		{
			_localNotificationEnabled = isEnabled;
		}

		public bool isNotificationsAtScreenBottom()
		{
			return _notificationsAtScreenBottom;
		}

		public void setNotificationsAtScreenBottom(bool isEnabled)
		{
			_notificationsAtScreenBottom = isEnabled;
		}

		/// <summary>
		/// Answers with "METHOD action?k=v&..." (parameters in key order), or fails when the action
		/// is empty.
		/// </summary>
		public void signRequest(string receiver, string callbackId, string action, string method, java.util.HashMap param)
		{
			if (string.IsNullOrEmpty(action)) {
				UnityPlayer.UnitySendMessage(receiver, "OnFailure", callbackId + ",action is empty");
				return;
			}
			string query = string.Join("&", param.entries.OrderBy(entry => entry.Key, StringComparer.Ordinal).Select(entry => entry.Key + "=" + entry.Value));
			string signed = method + " " + action + (query.Length > 0 ? "?" + query : string.Empty);
			UnityPlayer.UnitySendMessage(receiver, "OnSuccess", callbackId + "," + signed);
		}
	}

	public class JalsatoPlatformSettingsPlugin
	{
		static JalsatoPlatformSettingsPlugin _instance = new JalsatoPlatformSettingsPlugin();

		public static JalsatoPlatformSettingsPlugin getInstance()
		{
			return _instance;
		}

		public bool getNotificationEnabled()
		{
			return JalsatoPlatformPlugin.getInstance().notificationEnabled;
		}
	}

	public class PushNotificationPlugin
	{
		const string ReceiverName = "JalsatoPushNotificationReceiver";

		static PushNotificationPlugin _instance = new PushNotificationPlugin();

		internal int unread;
		string _registrationId;

		public static PushNotificationPlugin getInstance()
		{
			return _instance;
		}

		public string register()
		{
			_registrationId = Guid.NewGuid().ToString("N");
			UnityPlayer.UnitySendMessage(ReceiverName, "OnRegistered", _registrationId);
			return _registrationId;
		}

		public void unregister()
		{
			_registrationId = null;
		}

		public void testMessage(string uid, string type, string act, string title, string resId, string iflag, string iToken)
		{
			if (_registrationId == null) {
				UnityPlayer.UnitySendMessage(ReceiverName, "OnError", "not registered");
				return;
			}
			unread++;
			Dictionary<string, string> message = new Dictionary<string, string> {
				{ "uid", uid }, { "type", type }, { "act", act }, { "title", title },
				{ "resId", resId }, { "iflag", iflag }, { "iToken", iToken }
			};
			UnityPlayer.UnitySendMessage(ReceiverName, "OnMessage", JsonSerializer.Serialize(message));
		}
	}

	/// <summary>
	/// A dialog answers OnOpened with the parameter JSON it received, and OnClosed when dismissed.
	/// </summary>
	public abstract class DialogPlugin
	{
		string _receiver;
		string _callbackId;

		public void show(string receiver, string callbackId, string json)
		{
			_receiver = receiver;
			_callbackId = callbackId;
			UnityPlayer.UnitySendMessage(receiver, "OnOpened", callbackId + "," + JsonSerializer.Serialize(json));
		}

		public void dismiss()
		{
			if (_receiver == null) {
				return;
			}
			string receiver = _receiver;
			_receiver = null;
			UnityPlayer.UnitySendMessage(receiver, "OnClosed", _callbackId + "," + JsonSerializer.Serialize("dismissed"));
		}
	}

	public class RequestDialogPlugin : DialogPlugin
	{
		static RequestDialogPlugin _instance = new RequestDialogPlugin();

		public static RequestDialogPlugin getInstance()
		{
			return _instance;
		}
	}

	public class ShareDialogPlugin : DialogPlugin
	{
		static ShareDialogPlugin _instance = new ShareDialogPlugin();

		public android.graphics.Bitmap image { get; private set; }

		public static ShareDialogPlugin getInstance()
		{
			return _instance;
		}

		public void setImage(android.graphics.Bitmap bitmap)
		{
			image = bitmap;
			Console.WriteLine("[java] share image " + bitmap.width + "x" + bitmap.height);
		}
	}
}

namespace java.util
{
	public class HashMap
	{
		internal Dictionary<string, object> entries = new Dictionary<string, object>();

		public void put(string key, object value)
		{
			entries[key] = value;
		}
	}
}

namespace android.graphics
{
	public class Bitmap
	{
		public int width;
		public int height;
	}

	public class BitmapFactory
	{
		/// <summary>
		/// Reads the size from the PNG's IHDR chunk, which follows the 8-byte signature.
		/// </summary>
		public static Bitmap decodeByteArray(byte[] data, int offset, int length)
		{
			Bitmap bitmap = new Bitmap();
			bitmap.width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset + 16));
			bitmap.height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset + 20));
			return bitmap;
		}
	}
}
