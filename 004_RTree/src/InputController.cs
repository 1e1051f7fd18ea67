using UnityEngine;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;
using Cinemachine;
using UnityEngine.Events;
using TorlaNex.RocketBoy.Utilities.Extensions;

/// <summary>
/// Empty component; it has no members.
/// </summary>
public class InputController : MonoBehaviour
{
}
