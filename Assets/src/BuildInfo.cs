/*
 * A serializable settings object for a build: version, player limits, server endpoints, timeouts
 * and feature switches.
 */
using System;

[Serializable]
public class BuildInfo {
	/// <summary>
	/// Only availableLevels gets a value here, an empty array rather than null; the other
	/// properties keep their default null, zero or false until set.
	/// </summary>
	public BuildInfo() => availableLevels = new string[] { };
	public string versionNumber { get; set; }
	public int maxPlayers { get; set; }
	public int maxConnectionRetries { get; set; }
	public int loadingMissionTimeout { get; set; }
	public string serverIPv4Address { get; set; }
	public string serverIPv6Address { get; set; }
	public int serverPort { get; set; }
	public string webApiUrl { get; set; }
	public bool isDemoBuild { get; set; }
	public int characterSelectCountdown { get; set; }
	public string[] availableLevels { get; set; }
	public string googleAnalyticsAPIKey { get; set; }
	public bool tutorialEnabled { get; set; }
	public int defocusDisconnectTimeout { get; set; }
}
