/*
 * Draws a radar-style minimap from UI children, backed by a static registry of MinimapSprite icons
 * and a list of timed text alerts. Every 30th frame, it casts the camera's forward ray onto the y
 * = 0 plane and uses the hit point as the map centre, then repositions each icon and alert around
 * it. Expired alerts are recycled. Icons and alerts are pooled copies of templates, which Awake
 * hides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Minimap : MonoBehaviour
{
	/// <summary>
	/// Alerts are stored by value, so ReturnAlert's List.Remove matches an entry by comparing all
	/// of its fields.
	/// </summary>
	public struct MinimapAlert
	{
		public Vector3 mPos;
		public Transform parent;
		public float duration;
		public Text text;
		public float endTime;

		public string displayString 
		{ get {return text.text; }
			set {
				text.text = value;
			}
		}

		/// <summary>
		/// The alert follows its parent while that transform exists, and otherwise stays at the
		/// fixed position.
		/// </summary>
		public Vector3 worldPos 
		{
			get {
				if (parent)
				{
					return parent.position;
				}
				return mPos;
			}
		}
	}

	/// <summary>
	/// These collections are static, so they persist across instances, but AddObject and
	/// DisplayAlert need Instance to be set.
	/// </summary>
	static Dictionary<Transform, MinimapSprite> mapObjects = new Dictionary<Transform, MinimapSprite>();
	static List<MinimapAlert> mapAlerts = new List<MinimapAlert>();
	public GameObject template;
	public GameObject alertTemplate;

	public static Minimap Instance;

	public float radius = 50;
	public float distanceRatio = 20;
	public float fadeDistance = 10;

	Plane p = new Plane(Vector3.up, Vector3.zero);

	void Awake()
	{
		Instance = this;
		template.gameObject.SetActive(false);
		alertTemplate.gameObject.SetActive(false);
	}	

	void Update()
	{
		if (Time.frameCount % 30 != 0 || GameCamera.Instance == null) return;
		float dist = 0;
		Ray r = new Ray(GameCamera.Instance.mTransform.position, GameCamera.Instance.mTransform.forward);
		// If the ray misses the plane, for example when it is parallel to it or points away,
		// nothing moves this cycle.
		if (p.Raycast(r, out dist))
			{
				Vector3 center = r.GetPoint(dist);
				foreach (var i in mapObjects)
				{
					if (!i.Key) continue;
					if (!i.Value.sprite) continue;
					UpdateSprite(i, center);
				}
				// The loop runs backwards because ReturnAlert removes entries from the list.
				for (int i = mapAlerts.Count - 1; i >= 0; i--)
				{
					if (mapAlerts[i].endTime <= Time.time)
					{
						ReturnAlert(mapAlerts[i]);
						continue;
					}
					UpdateAlert(mapAlerts[i], center);
				}
			}
	}

	/// <summary>
	/// The offset is flattened and scaled by radius/distanceRatio, then clamped. With radius 50 and
	/// ratio 20, an object 10 units east maps to (25, 0), and one 40 units east maps to 100, which
	/// is clamped to 50. World z becomes UI y.
	/// </summary>
	void UpdateSprite(KeyValuePair<Transform, MinimapSprite> kvp, Vector3 center)
	{
		var pos = kvp.Key.position;
		pos.y = 0;
		var diff = pos - center;
		var mDist = diff.magnitude;
		diff.Normalize();
		diff *= mDist / distanceRatio;
		Vector3 mPos = diff * radius;
		mPos = Vector3.ClampMagnitude(mPos, radius);
		mPos = new Vector3(mPos.x, mPos.z);
		kvp.Value.sprite.rectTransform.localPosition = mPos;
	}

	void UpdateAlert(MinimapAlert alert, Vector3 center)
	{
		var pos = alert.worldPos;
		pos.y = 0;
		var diff = pos - center;
		var mDist = diff.magnitude;
		diff.Normalize();
		diff *= mDist / distanceRatio;
		Vector3 mPos = diff * radius;
		mPos = Vector3.ClampMagnitude(mPos, radius);
		mPos = new Vector3(mPos.x, mPos.z);
		alert.text.rectTransform.localPosition = mPos;
	}

	public static void AddObject(MinimapSprite s)
	{
		// Releasing any earlier Image first means that registering twice does not leave an
		// orphaned icon.
		ReturnSprite(s);
		mapObjects.AddOrUpdate(s.transform, s);
		s.sprite = Instance.GetSprite();
		s.sprite.overrideSprite = s.icon;
		s.sprite.color = s.color;
		if (s.icon)
		{
			s.sprite.SetNativeSize();
		}
		// The first placement measures from (0.5, 0.5, 0) and is corrected on the next 30-frame
		// update.
		Instance.UpdateSprite(
			new KeyValuePair<Transform, MinimapSprite>(s.transform, s), new Vector3(0.5f, 0.5f));
	}

	public static void RemoveObject(MinimapSprite s)
	{
		ReturnSprite(s);
		mapObjects.Remove(s.transform);
	}

	static void ReturnSprite(MinimapSprite s)
	{
		if (s.sprite)
		{
			var a = s.sprite;
			a.overrideSprite = null;
			Recycler.Recycle(a.gameObject);
			s.sprite = null;
		}
	}

	public static MinimapAlert DisplayAlert(float duration, Vector3 position, 
		string text = "!", Transform follow = null)
	{
		MinimapAlert a = new MinimapAlert();
		a.text = Instance.GetAlert();
		a.duration = duration;
		a.parent = follow;
		a.mPos = position;

		a.displayString = text;
		a.text.color = Color.yellow;
		a.endTime = Time.time + duration;

		mapAlerts.Add(a);
		Instance.UpdateAlert(a, new Vector3(0.5f, 0.5f));

		return a;
	}

	public Image GetSprite()
	{
		var go = Recycler.Instantiate(template).GetComponent<Image>();
		go.gameObject.SetActive(true);
		go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
		// Icons become first siblings and alerts last siblings, so alerts draw above icons.
		go.transform.SetAsFirstSibling();
		return go;
	}
	public Text GetAlert()
	{
		var go = Recycler.Instantiate(alertTemplate).GetComponent<Text>();
		go.gameObject.SetActive(true);
		go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
		go.transform.SetAsLastSibling();
		return go;
	}

	public void ReturnAlert(MinimapAlert alert)
	{
		mapAlerts.Remove(alert);
		Recycler.Recycle(alert.text.gameObject);
	}
}
