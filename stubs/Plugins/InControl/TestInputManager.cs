// Stand-in for InControl: the on-screen input debug view; nothing is drawn.
using UnityEngine;

namespace InControl
{
    public class TestInputManager : MonoBehaviour
    {
    }
}
