using UnityEngine;

/// <summary>
/// A model for animating the character Intro
/// </summary>
[CreateAssetMenu(menuName = "RBCustom/CharacterIntroData")]
public class CharacterIntroData : ScriptableObject
{
	/// <summary>
	/// Controls whether the intro can be shown only once
	/// </summary>
	public bool showOnlyOnce;

	/// <summary>
	/// If true, show the intro only when the character is first used
	/// </summary>
	public bool showAutomatically = true;

	/// <summary>
	/// The sprite to animate
	/// </summary>
	public Sprite sprite;

	/// <summary>
	/// The time shown for the duration of the intro in seconds
	/// </summary>
	public float duration;

	#region Camera
	/// <summary>
	/// Whether to match the game camera's initial position, if not - use the character's camera
	/// </summary>
	public bool matchToGameCamera;

	#region Character Camera
	/// <summary>
	/// The starting position offset of the camera in world space.
	/// Normally, the camera is positioned at the unit's position
	/// then looks at the unit's center. This offset then moves the camera from that position
	/// before it looks at the center. If this data is meant for a weapon
	/// instead of an entire character, then make it match the muzzle position
	/// </summary>
	public Vector3 cameraPositionOffset;

	/// <summary>
	/// The additional camera's starting rotation offset after looking at the unit's center
	/// </summary>
	public Vector3 cameraRotationOffset;

	/// <summary>
	/// Once the camera is positioned and has "looked at" the unit's center, then
	/// <para/> this will be applied as the offset. Useful if moving the character
	/// more to the right and not the center is needed
	/// </summary>
	public Vector3 cameraPostLookOffset;

	/// <summary>
	/// The camera's motion in local space. It will be converted
	/// to world space by this class and animated accordingly. For example, if
	/// 1, 0, 0 is set, then the camera will move to the right at the end
	/// </summary>
	public Vector3 cameraMotion;

	/// <summary>
	/// The easing curve for the camera
	/// </summary>
	public AnimationCurve cameraMotionCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	#endregion
	#endregion

	#region Character Details
	/// <summary>
	/// The localized name of this character
	/// </summary>
	[SearchableEnum(typeof(Localization.Keys))]
	public Localization.Keys localizationName;

	/// <summary>
	/// The localized description of this character
	/// </summary>
	[SearchableEnum(typeof(Localization.Keys))]
	public Localization.Keys localizationDesc;
	#endregion

	#region Animation Details
	/// <summary>
	/// The optional gameplay background image (festive background in menu, for example)
	/// </summary>
	public Texture2D background;

	/// <summary>
	/// The duration of the sprite's slide in seconds
	/// </summary>
	public float spriteAnimationSpeed = 3.0f;

	/// <summary>
	/// The color to highlight the sprite in
	/// </summary>
	public Color spriteColor;

	/// <summary>
	/// The position offset of this sprite before it animates
	/// </summary>
	public Vector3 spriteStartOffset;

	/// <summary>
	/// The position change once it starts animating
	/// </summary>
	public Vector3 spriteEndOffset;

	/// <summary>
	/// The duration of the text animation in seconds
	/// </summary>
	public float textAnimationSpeed = 3.0f;

	/// <summary>
	/// The easing curve to utilize
	/// </summary>
	public AnimationCurve textAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

	/// <summary>
	/// The time scale in terms of game time during animation. 0.1 is 10% of normal speed for slow motion, for example
	/// </summary>
	public float timeScale;

	/// <summary>
	/// The duration of fading the time scale
	/// </summary>
	public float timeScaleFadeSpeed = 0.25f;
	#endregion
}
