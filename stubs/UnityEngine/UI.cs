// Stand-in for the Unity engine's UI, event system and social API (not the engine): labels and
// images keep their values, the selected UI object is the one the host tapped on this frame,
// and Social hands on to the platform that was activated.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem ();

		/// <summary>The UI object tapped on this frame; null for a tap on the game.</summary>
		public GameObject currentSelectedGameObject { get; internal set; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active { get; set; }

		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}
	}
}
