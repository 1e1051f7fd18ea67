// Stand-in for the FPS Graph asset: the on-screen frame-rate graph; nothing is drawn.
using UnityEngine;

public class FPSGraphC : MonoBehaviour
{
}
