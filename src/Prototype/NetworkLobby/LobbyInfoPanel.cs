/*
 * Shows a message popup with one button, rebinding that button on every Display call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Prototype.NetworkLobby
{
    //small UI popup used for  error messaging.
    public class LobbyInfoPanel : MonoBehaviour
    {
        public Text infoText;
        public Text buttonText;
        public Button singleButton;

        public void Display(string info, string buttonInfo, UnityAction buttonClbk)
        {
            infoText.text = info;
            buttonText.text = buttonInfo;

            // Clearing first stops callbacks from earlier calls firing again; the optional
            // callback runs before the panel hides itself.
            singleButton.onClick.RemoveAllListeners();
            if (buttonClbk != null)
                singleButton.onClick.AddListener(buttonClbk);
            singleButton.onClick.AddListener(() => { this.gameObject.SetActive(false); });

            this.gameObject.SetActive(true);
        }
    }
}
