using System.IO;
using UnityEngine;

namespace PelbeRo
{
	public static class Utils
	{
		// Field names of the batch form that EventsUpload.Send posts.
		public const string P_APP = "app";
		public const string P_PLATFORM = "platform";
		public const string P_USER = "user";
		public const string P_SESSION = "session";
		public const string P_BATCH_TIME = "batch_time";
		public const string P_EVENTS = "events";

		/// <summary>
		/// Path of the named file in Config.DATA_DIR under Application.persistentDataPath. The
		/// folder is made when it is missing.
		/// </summary>
		public static string GetDataFile(string name)
		{
			string dataDir = Path.Combine(Application.persistentDataPath, Config.DATA_DIR);
			if(!Directory.Exists(dataDir))
			{
				Directory.CreateDirectory(dataDir);
			}
			return Path.Combine(dataDir, name);
		}

		/// <summary>
		/// Milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static long GetTime()
		{
			System.TimeSpan sinceEpoch = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			return (long)sinceEpoch.TotalMilliseconds;
		}
	}
}
