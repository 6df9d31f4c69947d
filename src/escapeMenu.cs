/*
 * Pause-menu button handlers. Resume hides the menu, options shows the options panel, and back
 * restores escUI and hides this object. The volume and sensitivity sliders write straight into
 * Buildmanager, where gamemusic applies musicvol every frame. Exiting to the menu closes the
 * single legacy Network connection if exactly one exists, logs any other count, then always loads
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
public class escapeMenu : MonoBehaviour
{
	private Buildmanager buildmanager;


    private void Awake()
    {

		this.buildmanager = Buildmanager.instance;


	}

    // Use this for initialization
    void Start ()
    {

    }

	public void Resume()
	{
		gameObject.SetActive(false);
	}

	public void options()
	{
		optionsUI.SetActive(true);
	}

	public void exitTomenu()
	{
		if (Network.connections.Length == 1)
		{
			Debug.Log("Disconnecting: " + Network.connections[0].ipAddress + ":" + Network.connections[0].port);
			Network.CloseConnection(Network.connections[0], true);
		}
		else if (Network.connections.Length == 0)
		{
			Debug.Log("No one is connected");
		}
		else if (Network.connections.Length > 1)
		{
			Debug.Log("Too many connections. Are we running a server?");
		}

		SceneManager.LoadScene("MainMenu");

	}

	public void exitgame()
    {
		Application.Quit();



	}



	public void volumesense(float newValue)
	{

		buildmanager.musicvol = newValue;

	}

	public void mousesens(float newValue)
	{

		buildmanager.mouseSensitivity = newValue;


	}

	public float vol;
	public float mousesense;

	public GameObject escUI;

	public GameObject optionsUI;
	public void back()
    {
		escUI.SetActive(true);
		gameObject.SetActive(false);
	}

}
