/*
 * A component whose Start and Update methods are empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class neturalTurretOnOff : MonoBehaviour
{
    void Start()
    {
    }



    void Update()
    {

    }




}
