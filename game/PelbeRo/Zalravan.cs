using UnityEngine;

namespace PelbeRo
{
	/// <summary>
	/// The library's object in the scene. It is kept across scene loads, so the flush and the
	/// upload coroutines started on it still finish when a level is loaded right after an event.
	/// </summary>
	public class Zalravan : MonoBehaviour
	{
		public static Zalravan instance;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public string APIEndpointBatchURL
		{
			get { return Config.API_ENDPOINT_URL; }
		}
	}
}
