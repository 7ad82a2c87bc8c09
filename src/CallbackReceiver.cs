using UnityEngine;
using System;
using System.Collections.Generic;

namespace Jalsato
{
	/// <summary>
	/// Base of the receivers: the GameObject, named after the receiver class, that the Java side
	/// sends its answers to, and the callbacks that wait there under an id for an answer.
	/// </summary>
	public abstract class CallbackReceiver<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _receiver;

		Dictionary<string, Action<string>[]> _callbacks = new Dictionary<string, Action<string>[]>();
		int _lastId;

		/// <summary>
		/// Created on first use and kept across scene loads.
		/// </summary>
		public static T Receiver {
			get {
				if (_receiver == null) {
					GameObject receiverObject = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(receiverObject);
					_receiver = receiverObject.AddComponent<T>();
				}
				return _receiver;
			}
		}

		protected string Add(params Action<string>[] actions)
		{
			_lastId++;
			string id = _lastId.ToString();
			_callbacks[id] = actions;
			return id;
		}

		/// <summary>
		/// Hands the payload of "callbackId,payload" to the action at index under that id, and drops
		/// the id's callbacks first when drop is set. An unknown id is ignored.
		/// </summary>
		protected void Answer(string message, int index, bool drop)
		{
			string[] parts = message.Split(new char[] { ',' }, 2);
			Action<string>[] actions;
			if (!_callbacks.TryGetValue(parts[0], out actions)) {
				return;
			}
			if (drop) {
				_callbacks.Remove(parts[0]);
			}
			if (actions[index] != null) {
				actions[index](parts.Length > 1 ? parts[1] : null);
			}
		}
	}
}
