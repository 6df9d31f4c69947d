/*
 * Moves the panel by each drag event's pointer delta, so it follows the cursor while dragged.
 */
using UnityEngine;

namespace Prototype.NetworkLobby
{
    public class DraggablePanel : MonoBehaviour, UnityEngine.EventSystems.IDragHandler
    {
        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            transform.Translate(eventData.delta);
        }
    }
}
