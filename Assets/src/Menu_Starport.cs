/*
 * Holds the starport menu's star bonus label, render-texture image and ship parent.
 */
using DG.Tweening;
using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.UI;

public class Menu_Starport : Menu {
    public Text starBonusText;
    public RawImage renderTexture;
    public Transform shipParent;
}
