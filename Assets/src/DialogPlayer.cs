/*
 * A component that passes a dialog sequence to the HUD or popup dialog menu according to the
 * sequence's type, and can do so automatically when enabled.
 */
using UnityEngine;

public class DialogPlayer : MonoBehaviour {
	public DialogSequence dialog;
	public bool playOnEnable;

	void OnEnable() {
		if (playOnEnable) {
			Play();
		}
	}

	public void Play() {
		PlayDialog(dialog);
	}

	public void PlayDialog(DialogSequence sequence) {
		// A null sequence is ignored.
		if (sequence != null) {
			switch (sequence.type) {
				case DialogSequence.DialogType.HUD:
					Menu_Dialog.PlayDialog(sequence);
					break;
				case DialogSequence.DialogType.Popup:
					Menu_PopupDialog.PlayDialog(sequence);
					break;
			}
		}
	}
}
