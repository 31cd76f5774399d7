/*
 * Pairs a REST path with the id string written into serialized events, and the four static
 * instances are the predefined event types. EventData.Serialize and ToString use only the JSON
 * value.
 */
namespace PelbeRo
{
	public class Function
    {
		public static readonly Function UserLogin = new Function("/user/login", "user-login");
		public static readonly Function UserRecord = new Function("/user/record", "user-record");
		public static readonly Function DataRecord = new Function("/data/record", "data-record");
		public static readonly Function Ping = new Function("/ping", "ping");

		private string restPath;
		private string jsonValue;

        public Function(string new_restPath, string new_jsonValue)
        {
            restPath = new_restPath;
            jsonValue = new_jsonValue;
		}

		public string GetRESTPath
		{
			get { return restPath; }
		}

		public string GetJSONValue
        {
            get { return jsonValue; }
        }
	}
}
