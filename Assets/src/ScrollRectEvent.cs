using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Raised with a scroll rect's normalized position.
/// </summary>
[Serializable]
public class ScrollRectEvent : UnityEvent<Vector2>
{
}
