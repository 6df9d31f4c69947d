/*
 * Drives the menu, lobby and small UI scripts through the test host. Each test builds its objects
 * with the Scene helpers, steps or runs frames, then checks active flags, scene names and
 * Buildmanager values. Settings written by the escape menu land on the Buildmanager held in bm,
 * which the base class creates fresh for every test. Time-based checks bracket a deadline with two
 * runs, one just short of it and one just past it.
 */
using EngineHost;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void EscapeMenuButtonsAndSliders()
    {
        GameObject menu = Obj("escmenu");
        escapeMenu m = menu.AddComponent<escapeMenu>();
        m.optionsUI = Off("options");
        m.escUI = Off("esc");
        // Calling options and then back is expected to leave both panels active and the escape
        // menu's own object hidden, so the object is switched on again before Resume is tried.
        m.options();
        m.back();
        Assert.True(m.optionsUI.activeSelf);
        Assert.True(m.escUI.activeSelf);
        Assert.False(menu.activeSelf);
        menu.SetActive(true);
        m.Resume();
        Assert.False(menu.activeSelf);
        // The slider handlers write straight into Buildmanager: 0.2 goes to musicvol and 9 to
        // mouseSensitivity.
        m.volumesense(0.2f);
        m.mousesens(9);
        Assert.Equal(0.2f, bm.musicvol);
        Assert.Equal(9, bm.mouseSensitivity);
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // The handler is detached again right after exitgame so the static quitting event holds
        // nothing into later tests.
        Application.quitting += onQuit;
        m.exitgame();
        Application.quitting -= onQuit;
        Assert.True(quit);
        // A connection is opened first, so the check that exitTomenu leaves no connections has
        // something to remove.
        Host.Connect("127.0.0.1", 7777);
        m.exitTomenu();
        Assert.Empty(Network.connections);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GameMusicRemovesTheMenuMusicAndFollowsMusicvol()
    {
        // MenuAudio only needs to exist by name: one frame of gamemusic is expected to destroy it
        // and copy musicvol (0.3) into the AudioSource volume.
        Obj("MenuAudio");
        GameObject music = Obj("music");
        AudioSource source = music.AddComponent<AudioSource>();
        music.AddComponent<gamemusic>();
        bm.musicvol = 0.3f;
        Host.Step();
        Assert.Null(GameObject.Find("MenuAudio"));
        Assert.Equal(0.3f, source.volume);
    }

    [Fact]
    public void BackButtonAndChairLoadTheMainMenu()
    {
        Obj("back").AddComponent<backbutton>().mainmenu();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("credits");
        Obj("chair").AddComponent<changesceneChair>();
        // Together with the 0.2 s run below, this brackets the chair's delay: the scene is still
        // credits at 2.9 s and MainMenu by 3.1 s.
        Host.Run(2.9f);
        Assert.Equal("credits", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SmallMenuScripts()
    {
        GameObject panel = Obj("panel");
        panel.AddComponent<escapeToExit>();
        Obj("lobby").AddComponent<LobbyManager>();
        GameObject button = Obj("button");
        AudioSource source = button.AddComponent<AudioSource>();
        buttonsounds sounds = button.AddComponent<buttonsounds>();
        sounds.button = new AudioClip();
        Image image = button.AddComponent<Image>();
        button.AddComponent<colorOfUI>();
        Obj("destroylobby").AddComponent<destroylobbymanager>();
        // timeScale starts at 0.5, so the assert below shows that one of these scripts puts it
        // back to 1 within the frame.
        Time.timeScale = 0.5f;
        Host.Key(KeyCode.Escape, true);
        Host.Step();
        // One-shots are recorded as clip and volume pairs; the button clip is expected at volume
        // 0.5.
        sounds.buttonsound();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((sounds.button, 0.5f), source.oneShots[0]);
        Assert.Equal(Color.red, image.color);
        Obj("mapselect").AddComponent<mapselect>().changemap();
        Assert.Equal("forest", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LobbyCountsDownWhenAllAreReadyThenPlaysAndALostConnectionShowsTheInfoPanel()
    {
        LobbyManager lobby = Obj("LobbyManager").AddComponent<LobbyManager>();
        lobby.infoPanel = Off("info").AddComponent<LobbyInfoPanel>();
        lobby.infoPanel.infoText = Text();
        lobby.infoPanel.buttonText = Text();
        lobby.infoPanel.singleButton = Obj("close").AddComponent<Button>();
        // Any NetworkConnection will do: a disconnect alone is expected to open the info panel
        // with some message and a button labelled Close that hides the panel again.
        lobby.OnClientDisconnect(new NetworkConnection());
        Assert.True(lobby.infoPanel.gameObject.activeSelf);
        Assert.NotEmpty(lobby.infoPanel.infoText.text);
        Assert.Equal("Close", lobby.infoPanel.buttonText.text);
        lobby.infoPanel.singleButton.onClick.Invoke();
        Assert.False(lobby.infoPanel.gameObject.activeSelf);
        lobby.countdownPanel = Off("countdown").AddComponent<LobbyCountdownPanel>();
        lobby.countdownPanel.UIText = Text();
        lobby.prematchCountdown = 3f;
        lobby.playScene = "game";
        // One frame with no players ready must keep the countdown panel hidden.
        Host.Step();
        Assert.False(lobby.countdownPanel.gameObject.activeSelf);
        lobby.OnLobbyServerPlayersReady();
        foreach (string left in new[] { "3", "2", "1" })
        {
            // The first run of 0.02 s catches the panel showing 3 as soon as counting starts; each
            // further second lowers the number by one, and one more second after 1 loads
            // playScene.
            Host.Run(left == "3" ? 0.02f : 1f);
            Assert.True(lobby.countdownPanel.gameObject.activeSelf);
            Assert.Equal(left, lobby.countdownPanel.UIText.text);
        }
        Assert.NotEqual("game", SceneManager.GetActiveScene().name);
        Host.Run(1f);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PanelsEventSystemIconsAndEffects()
    {
        DraggablePanel drag = Obj("drag", at: new Vector3(5, 5, 0)).AddComponent<DraggablePanel>();
        // The drag delta (3, -2) is added to the start (5, 5, 0), giving (8, 3, 0).
        drag.OnDrag(new PointerEventData(null) { delta = new Vector2(3, -2) });
        Assert.Equal(new Vector3(8, 3, 0), drag.transform.position);
        Obj("checker").AddComponent<EventSystemChecker>();
        Assert.True(EventSystem.current.GetComponent<StandaloneInputModule>().forceModuleActive);
        // A second checker must not add another EventSystem; the Single assert counts the objects
        // holding an EventSystem among the untagged ones.
        Obj("checker2").AddComponent<EventSystemChecker>();
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.GetComponent<EventSystem>() != null);
        GameObject icons = Off("icons");
        IconPreview preview = icons.AddComponent<IconPreview>();
        preview.icons = new[] { new Sprite(), new Sprite() };
        // IconPreview fills itself when enabled, with one child Image per sprite in order, so the
        // sprites are set while the object is still off.
        icons.SetActive(true);
        Assert.Equal(2, icons.transform.childCount);
        Assert.Equal(preview.icons[1], icons.transform.GetChild(1).GetComponent<Image>().sprite);
        GameObject turret = Obj("turret");
        Animator anim = turret.AddComponent<Animator>();
        turret.AddComponent<turretupanimationscript>();
        GameObject fx = Obj("fx"), particles = Obj("particles");
        fx.AddComponent<destroyme>();
        particles.AddComponent<particleDestroy>();
        // The runs add up: particles live past 3.9 s and are gone by 4.1 s, fx lives past 11.9 s
        // and is gone by 12.1 s, and by 3.9 s the turret animator is in turretUp.
        Host.Run(3.9f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("turretUp"));
        // A destroyed GameObject converts to false through Unity's bool conversion, so these
        // asserts test destruction.
        Assert.True(particles);
        Host.Run(0.2f);
        Assert.False(particles);
        Host.Run(7.8f);
        Assert.True(fx);
        Host.Run(0.2f);
        Assert.False(fx);
    }
}
