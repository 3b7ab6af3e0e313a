// Stand-in for the Facebook SDK: init calls back, login always succeeds, a feed post is printed.
using System;

namespace Facebook {
	public class FBResult {
		public string Text;
		public FBResult(string text) { Text = text; }
	}

	public delegate void FacebookDelegate(FBResult result);

	public static class FB {
		static bool loggedIn;
		public static bool IsLoggedIn { get { return loggedIn; } }

		internal static void Clear() { loggedIn = false; }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity = null, string authResponse = null) {
			if(onInitComplete != null) onInitComplete();
		}

		/// <summary>
		/// Login here succeeds at once, unlike the Facebook SDK, where the user may cancel.
		/// </summary>
		public static void Login(string scope = "", FacebookDelegate callback = null) {
			loggedIn = true;
			if(callback != null) callback(new FBResult("logged in"));
		}

		public static void Feed(string link = "", string linkName = "", string linkCaption = "", string picture = "", FacebookDelegate callback = null) {
			Console.WriteLine("facebook: feed " + linkName + " " + link);
			if(callback != null) callback(new FBResult("posted"));
		}
	}
}
