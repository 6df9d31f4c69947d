/*
 * Lets a UI button raise the static onFilterSelected event with this object's filterType; nothing
 * is raised while no listener is subscribed.
 */
using UnityEngine;

public class ESL_LeaderboardFilterSelector : MonoBehaviour
{

    public ESL_LeaderboardUI.LeaderboardFilter filterType;
    public static event System.Action<ESL_LeaderboardUI.LeaderboardFilter> onFilterSelected;

    public void OnFilterSelected()
    {
        if(onFilterSelected != null)
            onFilterSelected(filterType);
    }


}
