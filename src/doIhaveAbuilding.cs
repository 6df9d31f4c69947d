/*
 * Declares an empty component that has no fields or methods of its own.
 */
using UnityEngine;

public class doIhaveAbuilding : MonoBehaviour {
}
