/*
 * Destroys its game object four seconds after it starts.
 */
using UnityEngine;

public class particleDestroy : MonoBehaviour
{



	void Start ()
	{
		Destroy (gameObject, 4f);
	}
	
	void Update ()
	{

	}
}
