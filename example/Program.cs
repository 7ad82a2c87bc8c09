using UnityEngine;
using System;
using System.Collections;
using Jalsato;

namespace Example
{
	/// <summary>
	/// Does the host's part, as a game script would: calls each job once, in order, and prints
	/// what comes back.
	/// </summary>
	public class Program
	{
		public static void Main()
		{
			Console.WriteLine("user before initialize: " + (Platform.GetLocalUser() == null ? "none" : "signed in"));
			Platform.Initialize();
			Hashtable options = new Hashtable();
			options["debug"] = true;
			Platform.Initialize("app-1", "opaque-key", "opaque-secret", options);
			User user = Platform.GetLocalUser();
			Console.WriteLine("user: " + user.id + " " + user.nickname);

			Console.WriteLine("sdk: " + Platform.GetSdkVersion() + " build " + Platform.GetSdkBuild());

			PushNotification.SetCallback(id => Console.WriteLine("registered: " + id),
				json => Console.WriteLine("message: " + json),
				reason => Console.WriteLine("push error: " + reason));
			PushNotification.TestMessage("1001", "request", "open", "Hello", "r1", "0", "t1");
			string registration = PushNotification.Register();
			Console.WriteLine("register returned: " + registration + ", registrationId: " + new PushNotification().registrationId);
			PushNotification.TestMessage("1001", "request", "open", "Hello", "r1", "0", "t1");
			PushNotification.TestMessage("1002", "share", "open", "Hi", "r2", "1", "t2");

			Console.WriteLine("badge before: " + Platform.GetBadgeValue());
			Platform.UpdateBadgeValue(count => Console.WriteLine("badge updated: " + count));
			// Only the two messages after Register were counted, so the badge value moves from 0
			// to 2.
			Console.WriteLine("badge after: " + Platform.GetBadgeValue());

			Platform.SetNotificationEnabled(false);
			Platform.SetLocalNotificationEnabled(false);
			Platform.SetNotificationsAtScreenBottom(true);
			Console.WriteLine("notifications: " + Platform.GetNotificationEnabled() + ", local: " + Platform.GetLocalNotificationEnabled() + ", at bottom: " + Platform.IsNotificationsAtScreenBottom());

			Hashtable param = new Hashtable();
			param["score"] = 120;
			param["level"] = 3;
			Platform.SignRequest("/v1/scores", "POST", param, signed => Console.WriteLine("signed: " + signed), reason => Console.WriteLine("sign failed: " + reason));
			// The empty action fails with "action is empty" before the null parameters are ever
			// read.
			Platform.SignRequest("", "GET", null, signed => Console.WriteLine("signed: " + signed), reason => Console.WriteLine("sign failed: " + reason));

			Platform.SetInterfaceOrientation(1);

			RequestDialog request = new RequestDialog();
			Hashtable requestParams = new Hashtable();
			requestParams[RequestDialog.KeyTitle] = "Join me";
			requestParams[RequestDialog.KeyToUserId] = "1002";
			request.SetParams(requestParams);
			request.Show(json => Console.WriteLine("request opened: " + json), result => Console.WriteLine("request closed: " + result));
			request.Dismiss();

			ShareDialog share = new ShareDialog();
			Hashtable shareParams = new Hashtable();
			shareParams[ShareDialog.KeyMessage] = "My score";
			// The image reaches the plugin as a Bitmap whose 64 by 32 size is read back from the
			// PNG header.
			shareParams[ShareDialog.KeyImage] = new Texture2D(64, 32);
			share.SetParams(shareParams);
			share.SetPropotion(0.9, 0.7);
			share.Show(json => Console.WriteLine("share opened: " + json), result => Console.WriteLine("share closed: " + result));
			// Replaces the share image with a 1280 by 720 screen capture.
			share.CaptureScreen();
			share.Dismiss();
		}
	}
}
