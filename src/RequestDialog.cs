/*
 * Shows a request dialog by encoding the stored parameter table as JSON and passing it to the Java
 * RequestDialogPlugin singleton. The opened and closed handlers are registered on the shared
 * JalsatoDialogReceiver, which returns the callback id. That id and the receiver's name go to Java
 * with the JSON so results can be routed back to these handlers. Parameters reach Java only if
 * SetParams is called before Show.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Jalsato
{
	/// <summary>
	/// Passes its parameters to the Java RequestDialogPlugin as JSON; results come back through
	/// JalsatoDialogReceiver.
	/// </summary>
	public class RequestDialog : Dialog
	{
		/// <summary>
		/// Keys for the Hashtable given to SetParams; they become the field names in the JSON sent
		/// by Show.
		/// </summary>
		public const string KeyListType = "list_type";
		public const string KeyTitle = "title";
		public const string KeyBody = "body";
		public const string KeyRedirectUrl = "redirect_url";
		public const string KeyImageUrl = "image_url";
		public const string KeyToUserId = "to_user_id";
		public const string KeyExpireTime = "expire_time";
		public const string KeyCustomIosUrl = "custom_ios_url";
		public const string KeyCustomAndroidUrl = "custom_android_url";
		public const string KeyCallbackUrl = "callback_url";

		/// <summary>
		/// Holds the caller's table by reference, so entries the caller changes after SetParams
		/// still appear in the JSON of the next Show.
		/// </summary>
		private Hashtable _parameters;

		public void SetParams(Hashtable parameters)
		{
			_parameters = parameters;
		}

		public void Show(Action<string> onOpened, Action<string> onClosed)
		{
			Debug.Log("RequestDialog#Show");
			
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.RequestDialogPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					JalsatoDialogReceiver receiver = JalsatoDialogReceiver.Receiver;
					// Each handler is wrapped so a null callback skips decoding entirely;
					// otherwise the JSON payload is decoded and cast to a string before being
					// passed on.
					string callbackId = receiver.AddCallback((string json) => {
						if (onOpened != null) {
							string response = (string)MiniJSON.JsonDecode(json);
							onOpened(response);
						}
					}, (string json) => {
						if (onClosed != null) {
							string response = (string)MiniJSON.JsonDecode(json);
							onClosed(response);
						}
					});
					// Without SetParams, an empty string is sent instead of an encoded table.
					string parameterJson = string.Empty;
					if (_parameters != null) {
						parameterJson = MiniJSON.JsonEncode(_parameters);
					}
					// The receiver name, the callback id from AddCallback and the JSON string are
					// passed in this order to the Java show method.
					obj.Call("show", receiver.name, callbackId, parameterJson);
				}
			}
		}

		public void Dismiss()
		{
			Debug.Log("RequestDialog#Dismiss");
			
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.RequestDialogPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					obj.Call("dismiss");
				}
			}
		}
	}
}
