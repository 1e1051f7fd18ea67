/*
 * Runs a batch of world generations and saves a top-down screenshot of each one. Start waits for
 * the generator to finish, closes the spawner menu, and renders the world from a temporary
 * orthographic camera. It then captures the image and asks the generator for a new random world.
 * OnGUI draws the seed and, while that camera exists, labels every room.
 */
using UnityEngine;
using System.Collections;

public class ModularWorldGeneratorTester : MonoBehaviour
{
	public ModularWorldGenerator generator;
	public Camera cam;

	public int testCount = 100;

	private IEnumerator Start()
	{
		// The folder suffix is UTC day-of-year, hour, minute and second, unpadded and joined by
		// underscores.
		var time = string.Format("{0}_{1}_{2}_{3}", System.DateTime.UtcNow.DayOfYear,
		                         System.DateTime.UtcNow.Hour, System.DateTime.UtcNow.Minute, System.DateTime.UtcNow.Second);
		var saveDirectory = Application.persistentDataPath + "/modularTesting_" + time + "/";
		System.IO.Directory.CreateDirectory(saveDirectory);

		int c = 0;
		while(c < testCount)
		{
			// Polls once per frame; a failed generation logs its seed and ends the whole run.
			while(!generator.generationComplete)
			{
				if(generator.generationFailed)
				{
					GLog.LogErrorFormat("Generation failed on {0}", generator.seed);
					yield break;
				}
				yield return null;
			}

			yield return new WaitForSeconds(0.5f);
			if(Menu.Find<Menu_Spawner>())
			{
				Menu.Find<Menu_Spawner>().Close();
				yield return null;
			}

			var bounds = World.WorldBounds();
			Console.ShowHUD(false);
			cam = new GameObject("ss").AddComponent<Camera>();
			// Depth rises by one per test from 100, so the third test uses 102 and this camera
			// draws above the scene's other cameras.
			cam.depth = c + 100f;
			cam.orthographic = true;
			cam.farClipPlane = 1000f;
			cam.orthographicSize = 150;
			cam.transform.position = bounds.center + Vector3.up * 300f;
			cam.transform.LookAt(bounds.center);

			yield return null;
			// The frame before lets the new camera render. The image is saved at twice screen
			// resolution with the seed as its name, and the frame after keeps the camera alive for
			// the capture.
			Application.CaptureScreenshot(saveDirectory + generator.seed + ".png", 2);
			yield return null;

			Destroy(cam.gameObject);
			generator.GenerateRandom();
			c++;
		}
	}

	private void OnGUI()
	{
		var style = new GUIStyle(GUI.skin.label);
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.red;
		style.fontSize = 50;
		GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), generator.seed.ToString(), style);

		if(cam)
		{
			style.fontSize = 10;
			style.normal.textColor = Color.black;
			style.normal.background = Texture2D.whiteTexture;

			var rooms = FindObjectsOfType<Room>();
			for(int i = 0; i < rooms.Length; i++)
			{
				var point = cam.WorldToScreenPoint(rooms[i].bounds.center);
				// WorldToScreenPoint measures y from the bottom and GUI measures it from the top,
				// so y is flipped.
				point.y = Screen.height - point.y;
				var roomName = rooms[i].name.Replace("(Clone)", string.Empty);
				var size = style.CalcSize(new GUIContent(roomName));

				GUI.Label(new Rect(point.x, point.y, size.x, size.y), roomName, style);
			}
		}
	}
}
