/*
 * Networked component that only holds a private Buildmanager reference and has no behaviour of its
 * own.
 */
using UnityEngine.Networking;
using UnityEngine;

public class fire : NetworkBehaviour
{

	private Buildmanager buildmanager;
}
