/*
 * Draws a full-screen tinted overlay and animates its color, kept as a single persistent instance.
 * FadeTo and TweenTo both go through SetupForNew, which finds or creates the instance and flushes
 * the previous fade's callback and tweens; each then sets a target color and a mode. Update moves
 * the color toward the target (MoveTowards in Fading, a DOTween tween in Tweening), switches to
 * Complete on arrival, fires onComplete once, and drops to None when the result is fully
 * transparent. OnGUI paints the white texture tinted by the current color every frame, so a zero
 * alpha shows nothing.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class FadeToColor : MonoBehaviour
{
        private enum State { None, Fading, Tweening, Complete }

        private static FadeToColor mInstance;

        /// <summary>
        /// Assign this on the instance returned by FadeTo or TweenTo, since both reset it to null;
        /// it runs once on completion, or early when the next fade starts.
        /// </summary>
        public System.Action onComplete;
        public float fadeSpeed = 10.0f;
        public Color targetColor = Color.black;
        private State state;
        private Texture2D tex;
        private Color currentColor;

        void Awake()
        {
                // Only allow one fade per scene
                if (mInstance && mInstance != this)
                {
                        // Destroy(this) removes only this component; the duplicate's GameObject
                        // stays.
                        Destroy(this);
                        return;
                }

                mInstance = this;

                // Create a simple plain color texture
                tex = new Texture2D(1, 1);
                tex.SetPixel(1, 1, Color.white);
                tex.Apply();
        }

        void Update()
        {
                switch (state)
                {
                case State.Fading:
                        // MoveTowards treats the color as a Vector4 and moves it at most
                        // deltaTime*fadeSpeed in total distance per frame; with speed 10 and a
                        // 0.016 s frame, steps of 0.16 take clear to opaque black in about seven
                        // frames.
                        if (targetColor != currentColor)
                                currentColor = Vector4.MoveTowards(currentColor, targetColor, Time.deltaTime * fadeSpeed);
                        else
                                state = State.Complete;
                        break;
                case State.Tweening:
                        if (targetColor == currentColor)
                                state = State.Complete;
                        break;
                case State.Complete:
                        if (onComplete != null)
                        {
                                // The field is cleared before the call so that a callback which
                                // starts a new fade is not invoked a second time by SetupForNew,
                                // and can set its own onComplete.
                                var callback = onComplete;
                                onComplete = null;
                                callback();
                        }

                        if (currentColor.a == 0.0f)
                                state = State.None;
                        break;
                case State.None:
                        DOTween.Kill(this); // Just ensuring there are no tweens still attached to this
                        break;
                }
        }

        void OnGUI()
        {
                GUI.color = currentColor;
                GUI.DrawTexture(new Rect(-5, -5, Screen.width + 10, Screen.height + 10), tex);
        }

        // Setting up fade functions, 
        // which sets up which state is going to be used, what color it should 
        // go to and how fast it should get there
        public static FadeToColor FadeTo(Color color, float speed = 10)
        {
                SetupForNew();
                mInstance.state = State.Fading;
                mInstance.targetColor = color;
                mInstance.fadeSpeed = speed;
                mInstance.enabled = true;
                mInstance.onComplete = null;
                return mInstance;
        }

        public static FadeToColor TweenTo(Color color, float duration = 1)
        {
                SetupForNew();
                mInstance.state = State.Tweening;
                mInstance.enabled = true;
                mInstance.onComplete = null;

                mInstance.targetColor = color;
                DOTween.To(() => mInstance.currentColor, c => mInstance.currentColor = c, color, duration)
                        .SetAutoKill()
                        .SetTarget(mInstance);

                return mInstance;
        }

        // This sets up the instance
        private static void SetupForNew()
        {
                if (mInstance == null)
                {
                        mInstance = FindObjectOfType<FadeToColor>();
                        if (!mInstance)
                        { // If no instance is found, create another one.
                                mInstance = (new GameObject("FadeToColorInstance")).AddComponent<FadeToColor>();
                        }
                        DontDestroyOnLoad(mInstance.gameObject);
                } else {
                        if (mInstance.onComplete != null)
                        {
                                var temp = mInstance.onComplete;
                                mInstance.onComplete = null;
                                temp();
                        }
                        DOTween.Kill(mInstance);
                }
        }
}
