/*
 * Outcome codes passed to leaderboard callbacks; Failed is zero, the default value.
 */
using UnityEngine;
using Steamworks;

namespace EasySteamLeaderboard
{
	public enum ESL_ResultCode
	{
		Failed = 0,
		Success,
		DoesNotExist,
		TimedOut,
		SteamworksNotInitialized
	}
}
