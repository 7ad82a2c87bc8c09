using System;

namespace Jalsato
{
	/// <summary>
	/// Receives the Java side's answers to Platform calls; an id's callbacks are dropped after the
	/// first answer.
	/// </summary>
	public class JalsatoReceiver : CallbackReceiver<JalsatoReceiver>
	{
		public string AddCallback(Action<string> onSuccess, Action<string> onFailure, Action<string> onCancel)
		{
			return Add(onSuccess, onFailure, onCancel);
		}

		void OnSuccess(string message)
		{
			Answer(message, 0, true);
		}

		void OnFailure(string message)
		{
			Answer(message, 1, true);
		}

		void OnCancel(string message)
		{
			Answer(message, 2, true);
		}
	}
}
