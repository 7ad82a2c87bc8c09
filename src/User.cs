using System.Collections;

namespace Jalsato
{
	/// <summary>
	/// The signed-in user, as the Java side describes it in JSON.
	/// </summary>
	public class User
	{
		public string id;
		public string nickname;

		/// <summary>
		/// Gives null when the JSON holds no object, as before Initialize.
		/// </summary>
		public static User Deserialize(string json)
		{
			Hashtable table = MiniJSON.JsonDecode(json) as Hashtable;
			if (table == null) {
				return null;
			}
			User user = new User();
			user.id = table["id"] as string;
			user.nickname = table["nickname"] as string;
			return user;
		}
	}
}
