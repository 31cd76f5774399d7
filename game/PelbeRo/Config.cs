/*
 * Static settings for the analytics client: the logging switch and tag, data file names, the
 * upload batch and file size limits, and the endpoint URLs.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace PelbeRo
{
    public class Config
    {
		public static int API_VERSION = 0;
		public static string PLATFORM = "unity";
		public static string LOG_TAG = "Zalravan";
    	public static bool LOG_ENABLED = false;
    	public static string DATA_DIR = "zalravan_data";
    	public static string DATA_UPLOAD_FILENAME = "zalravan_data_upload";
    	public static int MAX_UPLOAD_EVENTS = 256;
    	public static int MAX_DATA_FILESIZE = 1048576;
    	/// <summary>
    	/// Static initializers run in textual order, so API_VERSION is already 0 here and this
    	/// yields ".../v0/batch/"; changing API_VERSION at runtime does not rebuild either URL.
    	/// </summary>
    	public static string API_ENDPOINT_URL = "http://api.analytics.example/v" + API_VERSION + "/batch/";
		public static string API_ENDPOINT_BASE_URL = "http://api.analytics.example/v" + API_VERSION;
	}
}
