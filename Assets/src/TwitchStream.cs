/*
 * Fetches one stream's status from the Twitch streams API as soon as the object is constructed and
 * parses the JSON into small data classes. It then reports success or failure through onComplete.
 */
using System.Collections;
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class TwitchStreamInfo {
	public const string API_URL = "https://api.twitch.tv/kraken/streams/{0}";

	/// <summary>
	/// Starts as an empty handler, so the download can call it even when no caller assigns one.
	/// </summary>
	public Action<bool> onComplete = (bool a) => { };

	public TwitchStreamInfo(string streamName) {
		string url = string.Format(API_URL, streamName);
		ThreadedDelegate.Instance.StartCoroutine(Download(url));
	}

	public TwitchStreamData streamData { get; private set; }
	public bool isComplete { get; private set; }

	IEnumerator Download(string url) {
		var request = UnityEngine.Networking.UnityWebRequest.Get(url);
		request.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
		yield return request.Send();
		// On error, streamData stays null and isComplete stays false; only a successful download
		// sets both.
		if (request.isError) {
			GLog.LogError(GLogCategory.Misc, request.error);
			onComplete(false);
		} else {
			streamData = JsonConvert.DeserializeObject<TwitchStreamData>(request.downloadHandler.text);
			isComplete = true;
			onComplete(true);
		}
	}

	[Serializable]
	public class TwitchStreamData {
		public TwitchStream stream { get; set; }
	}

	[Serializable]
	public class TwitchStream {
		public ulong _id { get; set; }
		public string game { get; set; }
		public long viewers { get; set; }
		public DateTime created_at { get; set; }
	}
}
