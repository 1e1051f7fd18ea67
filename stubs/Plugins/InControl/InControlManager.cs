// Stand-in for InControl: the component of the InControlManager prefab; it updates the input once a frame.
using UnityEngine;

namespace InControl
{
    public class InControlManager : MonoBehaviour
    {
        private void Update()
        {
            InputManager.Update();
        }
    }
}
