/*
 * Measures frame rate on each Update call and uses it to switch registered quality toggles. Update
 * keeps the last 50 FPS samples in a ring buffer and derives the average, minimum and maximum
 * shown by the colored fpsString readout. It then walks every PerformanceScale, tracking how long
 * the frame rate has stayed below or above that scaler's threshold, and fires its off or on action
 * once that time passes its cutoff. AddNewScaler, SetAllScalers and RemoveScaler manage the shared
 * static scaler list. Nothing advances unless the owner calls Update every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PerformanceScaler {
    private static double frameTime;
    private static float fps;
    private static float avg;
    private static double lastFrame;
    /// <summary>
    /// Format arguments are 0 current FPS, 1 average, 2 minimum, 3 maximum, 4 a color name from
    /// colors, and 5 frame time.
    /// </summary>
    private static string formatString = "<color={4}>FPS: {0}, AVG: {1} MIN: {2}, MAX: {3}, FT: {5}ms</color>";
    private static int min = int.MaxValue;
    private static int max = int.MinValue;
    private static string[] colors = new string[] { "lime", "orange", "red" };
    /// <summary>
    /// Ring buffer of recent FPS samples; index is the slot the next sample overwrites, and it
    /// wraps to zero after 49.
    /// </summary>
    private static float[] previous = new float[50];
    private static int index = 0;
    private static bool fullArray = false;
    private static List<PerformanceScale> scalers = new List<PerformanceScale>();

    public static string fpsString
    {
        get
        {
            // Below 20 FPS the color is red, from 20 up to under 30 it is orange, and anything
            // else is lime; 25 FPS, for example, shows orange.
            var color = colors[0];
            if (fps < 20)
            {
                color = colors[2];
            }
            else if(fps < 30)
            {
                color = colors[1];
            }

            return string.Format(formatString, fps.ToString("000"), avg.ToString("000"), min.ToString("000"), max.ToString("000"), color, frameTime.ToString("0.000"));
        }
    }

    public static void Update()
    {
        try {
            // Real-time seconds since the previous Update call, unaffected by timeScale.
            frameTime = Time.realtimeSinceStartup - lastFrame;
            lastFrame = Time.realtimeSinceStartup;

            fps = 1.0f / Time.unscaledDeltaTime;
            previous[index] = fps;
            index++;

            if (index >= previous.Length)
                index = 0;

            if (!fullArray)
            {
                //On System Start, populate the Previous array with the first value, to avoid garbage from showing up
                for (int i = 0; i < previous.Length; i++)
                    previous[i] = fps;

                fullArray = true;
            }

            avg = 0;
            int count = 0;
            min = int.MaxValue;
            max = int.MinValue;

            // Summing stops at the first NaN or zero slot, so only the leading run of valid
            // samples counts; if the first slot is zero, count stays 0 and avg becomes NaN from
            // the float division.
            for (int i = 0; i < previous.Length; i++)
            {
                if (float.IsNaN(previous[i]) || previous[i] == 0)
                    break;

                avg += previous[i];

                if (previous[i] > max)
                    max = (int)previous[i];

                if (previous[i] < min)
                    min = (int)previous[i];

                count++;
            }

            avg /= count;

            //Performance Scaling 
            for (int i = 0; i < scalers.Count; i++)
            {
                PerformanceScale scale = scalers[i];
                // elaspedCutoff is a signed, unclamped balance in scaled seconds that grows while
                // FPS is below the threshold and shrinks otherwise. With a 2-second cutoff, more
                // than 2 net seconds below the threshold turns the scaler off. Once it is off and
                // allowed to scale up, more than 2 net seconds above turns it back on. Each switch
                // resets the balance to 0.
                if (fps < scale.thresholdFPS)
                    scale.elaspedCutoff += Time.deltaTime;
                else scale.elaspedCutoff -= Time.deltaTime;

                if (!scale.isOff && scale.elaspedCutoff > scale.cutoffDuration)
                {
                    scale.elaspedCutoff = 0;
                    scale.offAction();
                }
                else if (scale.isOff && scale.canScaleUp && scale.elaspedCutoff < -scale.cutoffDuration)
                {
                    scale.elaspedCutoff = 0;
                    scale.onAction();
                }
            }
        } catch (Exception ex)
        {
            GLog.LogException(ex);
        }
    }

    /// <summary>
    /// Keys are unique: a repeated key logs a warning and returns the existing scaler, ignoring the
    /// new threshold, duration and actions.
    /// </summary>
    public static PerformanceScale AddNewScaler(string key, int thresholdFPS, float cutoffDuration, bool canScaleUp, Action onAction, Action offAction)
    {
        for (int i = 0; i < scalers.Count; i++)
        {
            if (scalers[i].key == key)
            {
                GLog.LogWarningFormat(GLogCategory.DEFAULT, "A PerformanceScale with key {0} already created", key);
                return scalers[i];
            }
        }
        PerformanceScale newScale = new PerformanceScale(key, thresholdFPS, cutoffDuration, onAction, offAction, canScaleUp);
        scalers.Add(newScale);
        return newScale;
    }

    /// <summary>
    /// Runs every scaler's on or off action regardless of its current state and leaves the
    /// elaspedCutoff balances untouched.
    /// </summary>
    public static void SetAllScalers(bool onOff)
    {
        for (int i = 0; i < scalers.Count; i++)
        {
            if (onOff)
                scalers[i].onAction();
            else scalers[i].offAction();
        }
    }

    /// <summary>
    /// Runs the chosen action on the first scaler with this key, then removes it; an unknown key
    /// does nothing.
    /// </summary>
    public static void RemoveScaler(string key, bool onOff)
    {
        for (int i = 0; i < scalers.Count; i++)
        {
            if (scalers[i].key == key)
            {
                if (onOff)
                    scalers[i].onAction();
                else scalers[i].offAction();
                scalers.RemoveAt(i);
                return;
            }
        }
    }

    public class PerformanceScale
    {
        public PerformanceScale(string key, int thresholdFPS, float cutoffDuration, Action onAction, Action offAction, bool canScaleUp)
        {
            this.key = key;
            this.thresholdFPS = thresholdFPS;
            this.cutoffDuration = cutoffDuration;
            // The wrapped actions change isOff only when the caller's callback returns normally;
            // an exception is logged and isOff keeps its old value.
            this.onAction = () =>
            {
                try
                {
                    onAction();
                    isOff = false;
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            };
            this.offAction = () =>
            {
                try
                {
                    offAction();
                    isOff = true;
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            };
            this.canScaleUp = canScaleUp;

            this.isOff = false;
        }

        public string key { get; private set; }
        public int thresholdFPS { get; private set; }
        public float cutoffDuration { get; private set; }
        public Action onAction { get; private set; }
        public Action offAction { get; private set; }
        public bool isOff { get; private set; }
        public bool canScaleUp { get; private set; }
        public float elaspedCutoff { get; set; }

        public override string ToString()
        {
            return string.Format("PerformanceScale: {0} Status: {1} Cutoff FPS: {2} Cutoff Duration: {3}", key, isOff ? "On" : "Off", thresholdFPS, cutoffDuration);
        }
    }
}
