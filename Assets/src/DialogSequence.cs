using System.Collections.Generic;
using UnityEngine;

public class DialogSequence : ScriptableObject {
    [System.Serializable]
    public class DialogLine {
        [SearchableEnum(typeof(Localization.Keys))]
        public Localization.Keys line;
        /// <summary>
        /// Lines stay on screen for 2 seconds by default and have no animation.
        /// </summary>
        public float displayDuration = 2f;
        public float animationDuration = 0f;
        public bool skippable;
    }

    [System.Serializable]
    public class DialogSpeaker {
        public Sprite face;
        [SearchableEnum(typeof(Localization.Keys))]
        public Localization.Keys speakerName;
        public List<DialogLine> lines = new List<DialogLine>();
    }

    public enum DialogType {
        HUD, Popup
    }
    /// <summary>
    /// This is a free-text note. The shown code never reads it.
    /// </summary>
    public string comment;
    public bool canBeInterrupted;
    public bool forcePlay;
    public DialogType type;
    public List<DialogSpeaker> speakers = new List<DialogSpeaker>();
    /// <summary>
    /// Set to true if you want to wait for an on-scene taps/input to continue to the next dialog line, or false to constantly
    /// progress through dialog line after another.
    /// </summary>
    public bool waitForTap;
    /// <summary>
    /// Set to true to pause the game while a Dialog Sequence is playing.
    /// </summary>
    public bool pauseGame = false;
    /// <summary>
    /// If enabled, a duration in seconds can be set in order for the dialog to play after a certain amount of time has passed.
    /// </summary>
    public float initialDelay;
}
