/*
 * Configures and shows a share dialog through the Java ShareDialogPlugin singleton. SetParams
 * takes any Texture2D out of the parameter table, sends it to Java as an Android Bitmap and fills
 * defaults for the message, close button and image URL. Show adds the width and height
 * proportions, encodes the table as JSON and hands it to Java with a callback id from the shared
 * JalsatoDialogReceiver. The image travels by its own setImage call rather than in the JSON.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Jalsato
{
	public class ShareDialog : Dialog
	{
		public const string KeyMessage = "message";
		public const string KeyImage = "image";
		public const string KeyHasCloseButton = "hasCloseButton";
		public const string KeyImageUrl = "imageUrl";

		/// <summary>
		/// Private keys; Show writes them from the proportion fields each time, overwriting any
		/// caller value.
		/// </summary>
		const string KeyPropotionX = "propotionX";
		const string KeyPropotionY = "propotionY";

		Hashtable _parameters;
		/// <summary>
		/// Sent as 0.85 and 0.8 unless SetPropotion is called before Show.
		/// </summary>
		double _propotionX = 0.85;
		double _propotionY = 0.8;

		public void SetParams(Hashtable parameters)
		{
			if (parameters != null) {
				if (parameters.ContainsKey(KeyImage)) {
					Texture2D image = parameters[KeyImage] as Texture2D;
					// The entry is removed from the caller's own table before it is stored, so
					// only the remaining entries reach the JSON.
					parameters.Remove(KeyImage);
					if (image != null) {
						SetImage(image);
					}
				}
				_parameters = parameters;
			} else {
				_parameters = new Hashtable();
			}
			// Defaults are added only for missing keys, so a caller's hasCloseButton of false is
			// kept and only an absent one becomes true.
			if (!_parameters.ContainsKey(KeyMessage)) {
				_parameters.Add(KeyMessage, string.Empty);
			}
			if (!_parameters.ContainsKey(KeyHasCloseButton)) {
				_parameters.Add(KeyHasCloseButton, true);
			}
			if (!_parameters.ContainsKey(KeyImageUrl)) {
				_parameters.Add(KeyImageUrl, string.Empty);
			}
		}

		void SetImage(Texture2D image) {
			using (AndroidJavaClass shareDialogJava = new AndroidJavaClass("net.jalsato.asdk.unity.ShareDialogPlugin")) {
				using (AndroidJavaObject shareDialog = shareDialogJava.CallStatic<AndroidJavaObject>("getInstance")) {
					// The texture is PNG-encoded, then BitmapFactory.decodeByteArray with offset 0
					// and the full length rebuilds it as an Android Bitmap for the Java side.
					byte[] image_bytes = image.EncodeToPNG();
					using (AndroidJavaClass bitmapFactoryJava = new AndroidJavaClass("android.graphics.BitmapFactory")) {
						using (AndroidJavaObject bitmap = bitmapFactoryJava.CallStatic<AndroidJavaObject>("decodeByteArray", image_bytes, 0, image_bytes.Length)) {
							shareDialog.Call("setImage", bitmap);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Values are stored as given, with no range check, and take effect at the next Show.
		/// </summary>
		public void SetPropotion(double propotionX, double propotionY)
		{
			_propotionX = propotionX;
			_propotionY = propotionY;
		}

		public void Show(Action<string> onOpened, Action<string> onClosed)
		{
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.ShareDialogPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					JalsatoDialogReceiver receiver = JalsatoDialogReceiver.Receiver;
					string callbackId = receiver.AddCallback((string json) => {
						if (onOpened != null) {
							// The as cast yields null rather than throwing when the decoded JSON
							// is not a string.
							string response = MiniJSON.JsonDecode(json) as string;
							onOpened(response);
						}
					}, (string json) => {
						if (onClosed != null) {
							string response = MiniJSON.JsonDecode(json) as string;
							onClosed(response);
						}
					});
					// When SetParams was never called, this empty table gets no message,
					// close-button or image-URL defaults, so only the proportions are sent.
					if (_parameters == null) {
						_parameters = new Hashtable();
					}
					_parameters[KeyPropotionX] = _propotionX;
					_parameters[KeyPropotionY] = _propotionY;

					string parameterJson = MiniJSON.JsonEncode(_parameters);

					Debug.Log("json = " + parameterJson);
					obj.Call("show", receiver.name, callbackId, parameterJson);
				}
			}
		}

		public void Dismiss()
		{
			using (AndroidJavaClass javaClass = new AndroidJavaClass("net.jalsato.asdk.unity.ShareDialogPlugin")) {
				using (AndroidJavaObject obj = javaClass.CallStatic<AndroidJavaObject>("getInstance")) {
					obj.Call("dismiss");
				}
			}
		}
		
		/// <summary>
		/// Takes the screen and sets it as the share image. A game calls it once the frame is drawn,
		/// for instance after WaitForEndOfFrame.
		/// </summary>
		public void CaptureScreen()
		{
			Texture2D screen = ScreenCapture.CaptureScreenshotAsTexture();
			// Passed through SetImage, so the capture reaches Java exactly as an image from
			// SetParams would, PNG-encoded and decoded into a Bitmap.
			SetImage(screen);
		}


	}
}
