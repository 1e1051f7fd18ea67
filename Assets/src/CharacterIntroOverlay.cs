/*
 * A full-screen overlay that introduces a character. It slows Time.timeScale to the data's value,
 * holds it for the duration, restores the previous scale and then destroys itself. Only one
 * overlay runs at a time through the static currentOverlay, and a later one hides its canvas and
 * polls each update until the slot is free. While it runs, the target's skin or object is moved to
 * the Culled layer, its render camera is posed, and sprite and text are tweened in. OnDestroy
 * frees the slot and restores the layer.
 */
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;
using UnityEngine.EventSystems;

using TorlaNex.RocketBoy.Client.Networking;

public class CharacterIntroOverlay : MonoBehaviour
{
	const string SHOWN_STORAGE = "CharacterIntroOverlay{0}";
	static CharacterIntroOverlay currentOverlay;

	public Text nameText;
	public Text descText;
	public Image sprite;
	public RawImage backgroundImage;
	public Camera characterRenderCamera;

	int originalLayer;

	GameUnit targetUnit;

	public static bool ShouldShowIntro(int characterId, CharacterIntroData data)
	{
		//the character is disallowed to show more than once, so return false
		if (data.showOnlyOnce)
		{
			// For example, characterId 7 gives the key CharacterIntroOverlay7. The flag is written
			// during this check, so any later call returns false.
			string key = string.Format(SHOWN_STORAGE, characterId);

			int shown = PlayerPrefs.GetInt(key, 0);
			
			if (shown > 0)
			{
				return false;
			}
			else
			{
				PlayerPrefs.SetInt(key, 1);
			}
		}

		return true;
	}

	public void ShowIntro(GameUnit target, CharacterIntroData data)
	{
		if (currentOverlay != null)
		{
			GetComponent<Canvas>().enabled = false;

			// The waiting callback returns true while another overlay holds the slot. Once the
			// slot is free it calls ShowIntro again and returns false.
			ThreadedDelegate.ExecuteUpdateLoop(() =>
			{
				if (currentOverlay != null)
				{
					return true;
				}

				ShowIntro(target, data);

				return false;
			});

			return;
		}

		currentOverlay = this;

		GetComponent<Canvas>().enabled = true;

		var timeScale = Time.timeScale;

		var sequence = DOTween.Sequence();
		// SetUpdate(true) runs these tweens on unscaled time, so lowering Time.timeScale does not
		// slow the tweens that change it. The second tween waits data.duration before restoring
		// the captured scale.
		sequence.Append(DOTween.To(() => Time.timeScale, t => Time.timeScale = t, data.timeScale, data.timeScaleFadeSpeed).SetUpdate(true));
		sequence.Append(DOTween.To(() => Time.timeScale, t => Time.timeScale = t, timeScale, data.timeScaleFadeSpeed).SetDelay(data.duration).SetUpdate(true));
		sequence.OnComplete(() =>
		{
			Destroy(gameObject);
		}).SetUpdate(true).Play();

		if (data.background != null)
		{
			backgroundImage.texture = data.background;
		}

		if (data.sprite)
		{
			sprite.sprite = data.sprite;
			sprite.color = data.spriteColor;

			sprite.SetNativeSize();
			const float referenceWidth = 1580;
			Vector2 size = sprite.rectTransform.GetSize();
			// Scales the native size so the width becomes 1580 while keeping the aspect. For
			// example, 790 by 400 gives a factor of 0.5 and a result of 1580 by 800.
			float newWidth = size.x / referenceWidth;
			sprite.rectTransform.SetSize(size / newWidth);

			sprite.transform.Translate(data.spriteStartOffset);
			var slideSpriteLocation = sprite.transform.position + data.spriteEndOffset;
			// The slide target is taken after the start offset is applied, so spriteEndOffset is
			// relative to that start.
			sprite.transform.DOMove(slideSpriteLocation, data.spriteAnimationSpeed);
		}
		else
		{
			sprite.color = Color.clear;
		}

		targetUnit = target;

		// The layer is read from the root object even when only the skin is moved, and OnDestroy
		// restores that value.
		originalLayer = targetUnit.gameObject.layer;
		if (targetUnit.skin)
		{
			targetUnit.skin.SetLayersRecursively(LayerMasks.Culled);
		}
		else
		{
			targetUnit.gameObject.SetLayersRecursively(LayerMasks.Culled);
		}

		if (data.matchToGameCamera)
		{
			ThreadedDelegate.ExecuteUpdateLoop(() =>
			{
				if (characterRenderCamera)
				{
					characterRenderCamera.transform.position = GameCamera.Instance.mTransform.position;
					characterRenderCamera.transform.rotation = GameCamera.Instance.mTransform.rotation;

					return true;
				}

				return false;
			});
		}
		else
		{
			var unitCenterOffset = targetUnit.center - (Vector3) targetUnit.mTransform.position;
			// cameraPositionOffset is applied in the unit's local space from its pivot and then
			// lifted by the pivot-to-center offset.
			Vector3 newCameraPosition = targetUnit.mTransform.TransformPoint(data.cameraPositionOffset) + unitCenterOffset;

			characterRenderCamera.transform.position = newCameraPosition;

			//look at the center
			characterRenderCamera.transform.LookAt(targetUnit.center);

			//apply the rotation offset
			characterRenderCamera.transform.Rotate(data.cameraRotationOffset);

			//Translate to the custom location
			characterRenderCamera.transform.position += data.cameraPostLookOffset;

			if (data.cameraMotion != Vector3.zero)
			{
				//convert the local motion to world space
				Vector3 newCameraLocalPosition = characterRenderCamera.transform.TransformPoint(data.cameraMotion);

				// The motion is taken in the camera's own axes after posing. For example, (1,0,0)
				// moves the camera one unit to its right over data.duration.
				characterRenderCamera.transform.DOMove(newCameraLocalPosition, data.duration).SetEase(data.cameraMotionCurve).SetUpdate(true);
			}
		}

		//animate the text
		nameText.text = string.Empty;
		descText.text = string.Empty;

		// Both texts start one screen width off to opposite sides. Next frame they get their
		// localized strings and slide back to their captured positions.
		Vector3 left = -Vector3.right * Screen.width;
		Vector3 right = Vector3.right * Screen.width;

		{
			var namePos = nameText.transform.localPosition;
			var descPos = descText.transform.localPosition;

			nameText.transform.Translate(left, Space.Self);
			descText.transform.Translate(right, Space.Self);

			ThreadedDelegate.ExecuteNextFrame(() =>
			{
				//assign them next frame
				nameText.text = Localization.GetString(data.localizationName);
				descText.text = Localization.GetString(data.localizationDesc);

				nameText.transform.DOLocalMove(namePos, data.textAnimationSpeed).SetEase(data.textAnimationCurve).SetUpdate(true);
				descText.transform.DOLocalMove(descPos, data.textAnimationSpeed).SetEase(data.textAnimationCurve).SetUpdate(true);
			});

		}
	}

	void OnDestroy()
	{
		// The slot is cleared only if this overlay holds it, so an overlay destroyed while waiting
		// does not free another one's slot.
		if (currentOverlay == this)
		{
			currentOverlay = null;
		}

		if (targetUnit)
		{
			if (targetUnit.skin)
			{
				targetUnit.skin.SetLayersRecursively(originalLayer);
			}
			else
			{
				targetUnit.gameObject.SetLayersRecursively(originalLayer);
			}
		}
	}
}
