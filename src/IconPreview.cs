/*
 * On Awake, builds one child UI Image for each sprite in icons, named icon0, icon1 and so on in
 * array order; the icon field ends up holding the last one created.
 */
using UnityEngine;

public class IconPreview : MonoBehaviour {
    public Sprite[] icons;

    private GameObject icon;

    void Awake ()
    {
        for(int i = 0; i < icons.Length; i++)
        {
            icon = new GameObject("icon" + i);
            icon.transform.SetParent(gameObject.transform);
            icon.AddComponent<RectTransform>();
            icon.AddComponent<UnityEngine.UI.Image>();
            icon.GetComponent<UnityEngine.UI.Image>().sprite = icons[i];
        }
    }

    void Update ()
    {
        
    }
}
