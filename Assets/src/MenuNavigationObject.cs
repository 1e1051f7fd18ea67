/*
 * An empty component marked obsolete that adds no behavior.
 */
using UnityEngine;

[System.Obsolete]
public class MenuNavigationObject : MonoBehaviour {

}
