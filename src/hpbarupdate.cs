/*
 * Each frame sets the bar's width to the sibling enemytankstats myhealth, one unit per health
 * point, and keeps its height.
 */
using UnityEngine;
using UnityEngine.UI;



public class hpbarupdate : MonoBehaviour
{
    public int mynewhp;

    public RectTransform healthBar;

    void Update()
    {
        mynewhp = GetComponent<enemytankstats>().myhealth;


        healthBar.sizeDelta = new Vector2(mynewhp, healthBar.sizeDelta.y);
    
    }


}
