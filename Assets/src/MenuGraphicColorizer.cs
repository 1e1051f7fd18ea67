/*
 * At start, paints each entry's graphics with its color, but only for entries whose menu type
 * Menu.Find returns a result for.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class MenuGraphicColorizer : MonoBehaviour {

    [Serializable]
    public struct MenuColorizer {
        public Menu menu;
        public Color color;
        public Graphic[] graphics;
    }

    public MenuColorizer[] menuColors;

    void Start() {
        for (int i = 0; i < menuColors.Length; i++) {
            if (Menu.Find(menuColors[i].menu.GetType())) {
                for (int j = 0; j < menuColors[i].graphics.Length; j++) {
                    menuColors[i].graphics[j].color = menuColors[i].color;
                }
            }
        }
    }
}
