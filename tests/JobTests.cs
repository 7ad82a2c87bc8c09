using System.Collections;
using net.jalsato.asdk.unity;
using UnityEngine;
using Xunit;

namespace Jalsato.Tests
{
	public class JobTests
	{
		[Fact]
		public void InitializeSignsInTheLocalUser()
		{
			Hashtable options = new Hashtable();
			options["debug"] = true;
			// Both overloads end in the same sign-in, so the user is set whichever runs last.
			Platform.Initialize("app", "key", "secret", options);
			Platform.Initialize();

			User user = Platform.GetLocalUser();

			Assert.False(string.IsNullOrEmpty(user.id));
			Assert.False(string.IsNullOrEmpty(user.nickname));
		}

		[Fact]
		public void SdkVersionAndBuildAreRead()
		{
			Assert.False(string.IsNullOrEmpty(Platform.GetSdkVersion()));
			Assert.False(string.IsNullOrEmpty(Platform.GetSdkBuild()));
		}

		[Fact]
		public void BadgeUpdateAnswersTheUnreadCountAsAnInt()
		{
			// Registering first makes the test message count as unread, because an unregistered
			// plugin answers OnError and counts nothing.
			PushNotification.Register();
			int first = -1;
			int second = -1;
			Platform.UpdateBadgeValue(count => first = count);
			PushNotification.TestMessage("u", "t", "a", "title", "r", "i", "k");
			Platform.UpdateBadgeValue(count => second = count);

			// Compared relatively because earlier tests may have left messages unread: if first is
			// 3, second must be 4.
			Assert.Equal(first + 1, second);
			Assert.Equal(second, Platform.GetBadgeValue());
		}

		[Fact]
		public void SettingsAreReadBack()
		{
			// Both values are tried so that each setter is seen to change its value rather than
			// merely match a default.
			foreach (bool value in new bool[] { false, true }) {
				Platform.SetNotificationEnabled(value);
				Platform.SetLocalNotificationEnabled(!value);
				Platform.SetNotificationsAtScreenBottom(value);

				Assert.Equal(value, Platform.GetNotificationEnabled());
				Assert.Equal(!value, Platform.GetLocalNotificationEnabled());
				Assert.Equal(value, Platform.IsNotificationsAtScreenBottom());
			}
		}

		[Fact]
		public void IosOnlyCallsNeverCallBack()
		{
			string answer = null;
			// The test expects no answer from either call, so answer stays null.
			Platform.PostDeviceToken(new byte[] { 1 }, token => answer = token, reason => answer = reason);
			Platform.SetInterfaceOrientation(1);

			Assert.Null(answer);
		}

		[Fact]
		public void SignRequestSignsTheParametersOrFailsWithoutAnAction()
		{
			Hashtable param = new Hashtable();
			// Keys are inserted as b then a, but the ordinal sort makes the signed query a=x&b=2.
			param["b"] = 2;
			param["a"] = "x";
			string signed = null;
			string failure = null;
			Platform.SignRequest("/path", "POST", param, result => signed = result, reason => failure = reason);

			Assert.Equal("POST /path?a=x&b=2", signed);
			Assert.Null(failure);

			signed = null;
			// With an empty action the plugin fails before reading the null parameters; failure is
			// still null from the first call.
			Platform.SignRequest("", "GET", null, result => signed = result, reason => failure = reason);

			Assert.Null(signed);
			Assert.False(string.IsNullOrEmpty(failure));
		}

		[Fact]
		public void PushRegistersAndDeliversMessagesOnlyWhenRegistered()
		{
			string registered = null;
			string message = null;
			string error = null;
			PushNotification.SetCallback(id => registered = id, json => message = json, reason => error = reason);

			// Unregistering clears any registration left by earlier tests, so the message must
			// fail with an error.
			PushNotification.Unregister();
			PushNotification.TestMessage("u", "t", "a", "title", "r", "i", "k");
			Assert.NotNull(error);
			Assert.Null(message);

			string returned = PushNotification.Register();
			PushNotification.TestMessage("u", "t", "a", "title", "r", "i", "k");

			Assert.Equal(returned, registered);
			Assert.Equal(returned, new PushNotification().registrationId);
			Hashtable fields = (Hashtable)MiniJSON.JsonDecode(message);
			Assert.Equal("title", fields["title"]);
			// All seven fields passed to TestMessage arrive in the message JSON.
			Assert.Equal(7, fields.Count);
		}

		[Fact]
		public void RequestDialogSendsItsParametersAndCloses()
		{
			RequestDialog dialog = new RequestDialog();
			Hashtable parameters = new Hashtable();
			parameters[RequestDialog.KeyTitle] = "Join";
			dialog.SetParams(parameters);
			string opened = null;
			int closes = 0;
			dialog.Show(json => opened = json, result => closes++);
			dialog.Dismiss();
			// The second Dismiss finds the plugin's receiver already cleared and the callbacks
			// already dropped, so closes stays 1.
			dialog.Dismiss();

			Assert.Equal("Join", ((Hashtable)MiniJSON.JsonDecode(opened))[RequestDialog.KeyTitle]);
			Assert.Equal(1, closes);
		}

		[Fact]
		public void ShareDialogSendsTheImageAsBitmapAndTheRestWithDefaultsAsJson()
		{
			ShareDialog dialog = new ShareDialog();
			Hashtable parameters = new Hashtable();
			// Only the image is set, so the JSON must carry the defaults and leave the image key
			// out.
			parameters[ShareDialog.KeyImage] = new Texture2D(64, 32);
			dialog.SetParams(parameters);
			dialog.SetPropotion(0.5, 0.6);
			string opened = null;
			string closed = null;
			dialog.Show(json => opened = json, result => closed = result);
			dialog.Dismiss();

			android.graphics.Bitmap image = ShareDialogPlugin.getInstance().image;
			Assert.Equal(64, image.width);
			Assert.Equal(32, image.height);
			Hashtable sent = (Hashtable)MiniJSON.JsonDecode(opened);
			Assert.False(sent.ContainsKey(ShareDialog.KeyImage));
			Assert.Equal(string.Empty, sent[ShareDialog.KeyMessage]);
			Assert.Equal(true, sent[ShareDialog.KeyHasCloseButton]);
			Assert.Equal(string.Empty, sent[ShareDialog.KeyImageUrl]);
			Assert.Equal(0.5, sent["propotionX"]);
			Assert.Equal(0.6, sent["propotionY"]);
			Assert.Equal("dismissed", closed);
		}

		[Fact]
		public void CaptureScreenSetsTheScreenAsTheShareImage()
		{
			// The capture is stored on the shared plugin singleton, which is read back below.
			new ShareDialog().CaptureScreen();

			android.graphics.Bitmap image = ShareDialogPlugin.getInstance().image;
			Assert.Equal(ScreenCapture.ScreenWidth, image.width);
			Assert.Equal(ScreenCapture.ScreenHeight, image.height);
		}
	}
}
