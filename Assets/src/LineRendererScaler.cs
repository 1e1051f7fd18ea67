/*
 * Animates the LineRenderer's width by time since enable. When uniform is set, startCurve drives
 * both ends; otherwise startCurve drives the start width and endCurve the end width. Setup applies
 * each curve's value at 0, so the width is already at its starting value before the first Update.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineRendererScaler : MonoBehaviour
{
    public bool uniform = true;

    public float Speed = 1;

    public AnimationCurve startCurve;
    public AnimationCurve endCurve;

    LineRenderer LR;

    float StartTime;

    void Awake()
    {
        LR = GetComponent<LineRenderer>();
        Setup();
    }

    void OnEnable()
    {
        Setup();
        StartTime = Time.time;
    }

    void Update()
    {
        // Speed divides the elapsed time: with Speed 2, after 3 s the curves are read at 1.5.
        float val = (Time.time - StartTime) / Speed;
        if (uniform)
        {
            LR.SetWidth(startCurve.Evaluate(val), startCurve.Evaluate(val));
        }
        else
        {
            LR.SetWidth(startCurve.Evaluate(val), endCurve.Evaluate(val));
        }
    }

    void Setup()
    {
        if (uniform)
        {
            LR.SetWidth(startCurve.Evaluate(0), startCurve.Evaluate(0));
        }
        else
        {
            LR.SetWidth(startCurve.Evaluate(0), endCurve.Evaluate(0));
        }
    }
}
