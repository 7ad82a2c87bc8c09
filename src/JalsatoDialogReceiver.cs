using System;

namespace Jalsato
{
	/// <summary>
	/// Receives the dialogs' open and close events; a dialog's callbacks are dropped when it closes.
	/// </summary>
	public class JalsatoDialogReceiver : CallbackReceiver<JalsatoDialogReceiver>
	{
		public string AddCallback(Action<string> onOpened, Action<string> onClosed)
		{
			return Add(onOpened, onClosed);
		}

		void OnOpened(string message)
		{
			Answer(message, 0, false);
		}

		void OnClosed(string message)
		{
			Answer(message, 1, true);
		}
	}
}
