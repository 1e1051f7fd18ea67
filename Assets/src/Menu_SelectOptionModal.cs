/*
 * Clones the template once per option, wires each button to report its option, labels it from the
 * matching text and then hides the template.
 */
using TorlaNex.RocketBoy.Contracts;
using System;
using UnityEngine.UI;
using UnityEngine;

public class Menu_SelectOptionModal : Menu
{
	public GameObject template;

	public void SetOptions<T>(T[] options, string[] optionTexts, Action<T> optionSelected)
	{
		for (int i = 0; i < options.Length; i++)
		{
			// A per-iteration copy, so each listener captures its own index rather than the loop's
			// final value.
			int j = i;
			var child = this.AddChild(template);
			child.GetComponentInChildren<Button>().onClick.AddListener(() => optionSelected(options[j]));
			child.GetComponentInChildren<Text>().text = optionTexts[i].ToString();
		}

		template.SetActive(false);
	}
}
