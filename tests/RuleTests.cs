/*
 * Checks MiniJSON decoding and the receivers' id-based dispatch. The receivers are driven directly
 * through SendMessage on their GameObjects, without any plugin. The attribute that turns off
 * parallel runs covers the whole test assembly, because receivers and plugins are shared statics.
 */
using System.Collections;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalsato.Tests
{
	public class RuleTests
	{
		[Fact]
		public void DecodeMapsObjectsArraysAndNumbers()
		{
			// 3 fits an int, while 0.5 and 3000000000, which is above int's 2147483647, come back
			// as doubles.
			Hashtable table = (Hashtable)MiniJSON.JsonDecode("{\"n\":3,\"f\":0.5,\"big\":3000000000,\"o\":{\"a\":[\"x\",true,null]}}");

			Assert.IsType<int>(table["n"]);
			Assert.Equal(0.5, table["f"]);
			Assert.Equal(3000000000.0, table["big"]);
			ArrayList list = (ArrayList)((Hashtable)table["o"])["a"];
			Assert.Equal(new object[] { "x", true, null }, list.ToArray());
		}

		[Fact]
		public void DecodeOfNullOrMalformedJsonGivesNull()
		{
			Assert.Null(MiniJSON.JsonDecode(null));
			Assert.Null(MiniJSON.JsonDecode("{\"a\":"));
			// An empty string throws JsonException, which JsonDecode turns into null.
			Assert.Null(MiniJSON.JsonDecode(string.Empty));
		}

		[Fact]
		public void PlatformCallbacksAreDroppedAfterTheFirstAnswer()
		{
			JalsatoReceiver receiver = JalsatoReceiver.Receiver;
			int successes = 0;
			string failure = null;
			string id = receiver.AddCallback(payload => successes++, payload => failure = payload, null);

			receiver.gameObject.SendMessage("OnSuccess", id + ",1");
			// Both answers are ignored: this id was dropped after its success, and "unknown" was
			// never added.
			receiver.gameObject.SendMessage("OnFailure", id + ",late");
			receiver.gameObject.SendMessage("OnSuccess", "unknown,1");

			Assert.Equal(1, successes);
			Assert.Null(failure);
		}

		[Fact]
		public void DialogCallbacksStayUntilClosedAndPayloadKeepsItsCommas()
		{
			JalsatoDialogReceiver receiver = JalsatoDialogReceiver.Receiver;
			string opened = null;
			int closes = 0;
			string id = receiver.AddCallback(payload => opened = payload, payload => closes++);

			// The split into at most two parts keeps the payload "a,b" whole.
			receiver.gameObject.SendMessage("OnOpened", id + ",a,b");
			receiver.gameObject.SendMessage("OnClosed", id + ",");
			// The first OnClosed dropped the id, so this second one is ignored.
			receiver.gameObject.SendMessage("OnClosed", id + ",");

			Assert.Equal("a,b", opened);
			Assert.Equal(1, closes);
		}
	}
}
