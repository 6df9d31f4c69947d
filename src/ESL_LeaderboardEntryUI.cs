/*
 * Fills one leaderboard row's rank, name and score from a Steam leaderboard entry or from explicit
 * values, and shows dashes for a null entry. Every frame it parses the displayed score, adds
 * currentscore and writes the sum to Buildmanager.myhighscore. For example, a shown score of 120
 * gives 125. A dash fails to parse, so it counts as 0 and gives 5.
 */
using UnityEngine;
using UnityEngine.UI;
public class ESL_LeaderboardEntryUI : MonoBehaviour
{

	private Buildmanager buildmanager;
	private getmyscore getmyScore;


		public Text RankText;
	public Text PlayerNameText;
	public Text ScoreText;
	public int thescore;
	public int myscore;
	public int myscore2;
	public int myscore3;
	public int addem1;
	public int addem2;
	public int addem3;

	public int currentscore = 5;

    private void Awake()
    {
		this.buildmanager = Buildmanager.instance;
		this.getmyScore = getmyscore.instance;


	}

	public void Initialize( EasySteamLeaderboard.ESL_LeaderboardEntry entry )
	{
		if (entry == null)
		{
			Reset();
			return;
		}

		PlayerNameText.text = entry.PlayerName;
		RankText.text = entry.GlobalRank.ToString();
		ScoreText.text = entry.Score;
		int.TryParse (ScoreText.text, out myscore2);
	
	
	}

	// Initialize as myScoreEntry
	public void Initialize( string pname, int rank, string score)
	{
		PlayerNameText.text = pname;
		RankText.text = rank.ToString();
		ScoreText.text = score;
		int.TryParse (score, out myscore3);

	}

	// Reset the text
	public void Reset()
	{
		RankText.text = "-";
		PlayerNameText.text = "-";
		ScoreText.text = "-";

	}

	public void Update()
	{
		int.TryParse (ScoreText.text, out myscore);

		thescore = myscore;

		addem1 = currentscore;

		addem2 = thescore;

		addem3 = addem1 + addem2;

		buildmanager.myhighscore = addem3;

	}


}
