/*
 * Makes sure the scene can take UI input: on Awake, if no EventSystem exists, it creates one with
 * a StandaloneInputModule forced active.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Prototype.NetworkLobby
{
    public class EventSystemChecker : MonoBehaviour
    {
        void Awake()
        {
            if (!FindObjectOfType<EventSystem>())
            {
                GameObject eventSystem = new GameObject("EventSystem");
                eventSystem.AddComponent<EventSystem>();
                StandaloneInputModule standaloneInputModule = eventSystem.AddComponent<StandaloneInputModule>();
                standaloneInputModule.forceModuleActive = true;
            }
        }
    }
}
