/*
 * Limits hit effects across all callers by frame. A request passes on the same frame as the last
 * allowed one, or once 10 or more frames have gone by. For example, after frame 100, frames 101 to
 * 109 are refused and frame 110 passes.
 */
using UnityEngine;

public static class HitFXStatics
{
    private static int lastHitFXFrame;

    public static bool TryHitFX()
    {
        if (lastHitFXFrame == Time.frameCount ||
            Time.frameCount - lastHitFXFrame >= 10)
        {
            lastHitFXFrame = Time.frameCount;
            return true;
        }
        return false;
    }
}
