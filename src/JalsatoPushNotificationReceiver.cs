using System;

namespace Jalsato
{
	/// <summary>
	/// Receives push events. The Java side finds it by its GameObject name,
	/// JalsatoPushNotificationReceiver; a null action is skipped.
	/// </summary>
	public class JalsatoPushNotificationReceiver : CallbackReceiver<JalsatoPushNotificationReceiver>
	{
		public string registrationId;

		Action<string> _onRegistered;
		Action<string> _onMessage;
		Action<string> _onError;

		public void SetCallback(Action<string> onRegistered, Action<string> onMessage, Action<string> onError)
		{
			_onRegistered = onRegistered;
			_onMessage = onMessage;
			_onError = onError;
		}

		void OnRegistered(string id)
		{
			registrationId = id;
			if (_onRegistered != null) {
				_onRegistered(id);
			}
		}

		void OnMessage(string json)
		{
			if (_onMessage != null) {
				_onMessage(json);
			}
		}

		void OnError(string reason)
		{
			if (_onError != null) {
				_onError(reason);
			}
		}
	}
}
