/*
 * On Start, fills three Text columns from the "Ranked" Steam leaderboard, and offers a method that
 * returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class findleaderrboard : MonoBehaviour
{
    public Text rank;
    public Text name;
    public Text scores;
    // Use this for initialization
    void Start()
    {
        EasySteamLeaderboard.EasySteamLeaderboards.Instance.GetLeaderboard("Ranked", (result) =>
        {
            if (result.resultCode == EasySteamLeaderboard.ESL_ResultCode.Success)
            {
                // The columns are cleared and then built one line per entry, so rank, name and
                // score stay on matching rows; the rank shown is the entry's position in the
                // returned list plus one.
                rank.text = string.Empty;
                name.text = string.Empty;
                scores.text = string.Empty;
                for (int i = 0; i < result.GlobalEntries.Count; i++)
                {
                    rank.text += "#" + (i + 1) + "\n";
                    name.text += result.GlobalEntries[i].PlayerName + "\n";
                    scores.text += result.GlobalEntries[i].Score.ToString() + "\n";
                }
            }
            else
            {
                // Operation Failed
                Debug.Log("Failed fetching info");
            }
        }, 1, 20);
    }
    public void mainmenu()
    {
        Destroy(GameObject.Find("MenuAudio"));
        SceneManager.LoadScene("MainMenu");
    }
}
