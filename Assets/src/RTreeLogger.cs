/*
 * Logging stub: every method discards its message, and IsDebugEnabled defaults to true.
 */
using UnityEngine;

public class RTreeLogger
{
    public bool IsDebugEnabled = true;
    public void Info(object info) {
    }
    public void Warn(object warning) {
    }
    public void Debug(object warning) {
    }
    public void Error(object error) {
    }
}
