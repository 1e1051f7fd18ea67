/*
 * Keeps the canvas's world camera set: while the coroutine runs, it checks every second and puts
 * GameCamera.Cam into a null worldCamera.
 */
using UnityEngine;
using System.Collections;

public class GameCameraCanvasLink : MonoBehaviour
{
    IEnumerator Start()
    {
        var canvas = GetComponent<Canvas>();
        while (true)
        {
            if (canvas.worldCamera == null)
            {
                canvas.worldCamera = GameCamera.Cam;
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
