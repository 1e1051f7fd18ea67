/*
 * Concrete subclass of the abstract Graphic that adds nothing, so it draws its rect in one color.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleGraphic : Graphic { }
