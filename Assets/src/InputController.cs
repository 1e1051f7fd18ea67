/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine.Events;

public class InputController : MonoBehaviour
{
}
