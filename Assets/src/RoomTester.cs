using UnityEngine;

/// <summary>
/// Placed in a room test scene; while one exists, SceneTester leaves game state changes to it.
/// </summary>
public class RoomTester : MonoBehaviour
{
}
