/*
 * On the local player only, each frame checks the shared build manager's changescore flag and,
 * when the match is ranked, uploads a score to the "Ranked" leaderboard; the flag is then set to
 * 2, so each request uploads once.
 */
using UnityEngine;
using UnityEngine.Networking;
using EasySteamLeaderboard;

public class updateMyScore : NetworkBehaviour {

	private Buildmanager buildmanager;

	public int nscore;
	public int dscore;

	// Use this for initialization
	void Awake () {
		buildmanager = Buildmanager.instance;
	}
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

		if (!isLocalPlayer) {

			return;

		}

		if (buildmanager.changescore == 1) {

			if (buildmanager.ranked)
				score ();
			// Reset even when unranked, so the request is dropped, not retried later.
			buildmanager.changescore = 2;
		}


		if (buildmanager.changescore == 5) {

			if (buildmanager.ranked)
				scoredown ();
			buildmanager.changescore = 2;
		}

		// Set after the checks, so uploads above send last frame's values; for example, high score
		// 20 gives dscore 12.
		nscore = buildmanager.myhighscore;
		dscore = nscore - 8;
	}

	public void score(){

		EasySteamLeaderboards.Instance.UploadScoreToLeaderboard("Ranked", nscore, (result) =>
			{
				// handle the result
				if(result.resultCode == ESL_ResultCode.Success)
				{
					Debug.Log("uploaded score to steam");
				}
			});

	}

	public void scoredown(){

		EasySteamLeaderboards.Instance.UploadScoreToLeaderboard("Ranked", dscore, (result) =>
			{
				// handle the result
				if(result.resultCode == ESL_ResultCode.Success)
				{
					Debug.Log("uploaded score to steam");
				}
			});

	}

}
