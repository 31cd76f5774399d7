namespace PelbeRo
{
	/// <summary>
	/// Who sends the events: the app key, the platform, the user (also the name of the user's data
	/// file) and the id of the current session. Pingflux.Init makes one per run.
	/// </summary>
	public class SessionData
	{
		private string app;
		private string platform;
		private string user;
		private string session;

		public SessionData(string new_app, string new_platform, string new_user, string new_session)
		{
			app = new_app;
			platform = new_platform;
			user = new_user;
			session = new_session;
		}

		public string App
		{
			get { return app; }
		}

		public string Platform
		{
			get { return platform; }
		}

		public string User
		{
			get { return user; }
		}

		public string Session
		{
			get { return session; }
		}
	}
}
