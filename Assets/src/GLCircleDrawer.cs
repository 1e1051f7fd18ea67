using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GLCircleDrawer : MonoBehaviour {
	private static GLCircleDrawer mInstance;
	private Material mat;

	public static List<GLCircle> circles = new List<GLCircle>();
	public static GLCircleDrawer Instance {
		get {
			// Search for manager instance if we don't have one yet
			if (!mInstance) {
				mInstance = FindObjectOfType<GLCircleDrawer> ();
				
				// Spawn new game object if none exist
				if (!mInstance) {
					// Adds the drawer to the main camera so that OnPostRender fires there; this
					// needs a camera tagged MainCamera.
					mInstance = (GLCircleDrawer)Camera.main.gameObject.AddComponent (typeof(GLCircleDrawer));
				}
			}
			
			return mInstance;
		}
	}

    /// <summary>
    /// Duplicate adds are ignored, so each circle is drawn at most once per pass.
    /// </summary>
    public static void AddCircle(GLCircle circle) {
        if (circles.Contains(circle)) {
            return;
        }

        circles.Add(circle);
    }
    
    public static void RemoveCircle(GLCircle circle) {
        if (!circles.Contains(circle)) {
            return;
        }

        circles.Remove(circle);
    }

	void OnEnable 	() 	{
		// We should only ever have one instance of this drawer.
		if(mInstance && mInstance != this) {
			// A second drawer disables itself so circles are not drawn twice per frame.
			enabled = false;
			return;
		}
		mInstance = this;
	}

	
	void DrawCircles () {
		// Create material
		if(!mat) {
			var shaderstring = "Shader \"Lines/Colored Blended\" {"
				+ "SubShader { Pass {"
				+ "   BindChannels { Bind \"Color\",color }"
				+ "   Blend SrcAlpha OneMinusSrcAlpha"
				+ "   ZWrite Off Cull Off Fog { Mode Off }} } }";
			// The material is built once from inline shader source and reused across frames;
			// HideAndDontSave keeps it out of the scene and out of saves.
			mat = new Material (shaderstring);
			mat.hideFlags = HideFlags.HideAndDontSave;
		}
		
		GL.PushMatrix ();
		mat.SetPass (0);
		
		var p1 = Vector3.zero;
		var p2 = Vector3.zero;
		
		// let's draw all circles
		for(int i = 0; i < circles.Count; ++i) {
			GL.Begin (GL.LINES);
			GL.Color (circles[i].color);
			// Clamps step to at least 0.001 so that a zero or negative step cannot make the angle
			// loop run forever.
			circles[i].step = Mathf.Max (0.001f, circles[i].step);

			var t = circles[i].transform;
			var pos = t.position;
			var rot = t.rotation;
			var sca = t.localScale;

			// With step 0.01 this gives about 629 segments; the angle stops just short of 2π, so
			// lines 134-138 close the remaining gap.
			for(float angle = 0; angle <= 6.2831855f; angle += circles[i].step) {
				// This is the second point
				p2 = rot * new Vector3 (Mathf.Cos (angle) * circles[i].radius * sca.x,
						Mathf.Sin (angle) * circles[i].radius * sca.y, 0f);
				p2 += pos;
				
				// if we have a p1 we can draw a line
				if(angle > 0)
				{
					GL.Vertex3 (p1.x, p1.y, p1.z); 
					GL.Vertex3 (p2.x, p2.y, p2.z);
				} else {
					// make sure the first point is the same as the final one (complete the circle in a sense)
					GL.Vertex3 (p2.x, p2.y, p2.z); 
					// On the first pass p2 is replaced by the point at 2π, so the first segment
					// runs from angle 0 to the closing point.
					p2 = rot * new Vector3 (Mathf.Cos (6.28318f) * circles[i].radius * sca.x,
						Mathf.Sin (6.28318f) * circles[i].radius * sca.y, 0f);
					p2 += pos;
					GL.Vertex3 (p2.x, p2.y, p2.z);
				}
				
				// We end at the "current" point generated and continue to the next
				p1 = p2;
			}
			// Adds a last segment from the final sampled point back to the start, closing the
			// ring.
			GL.Vertex3 (p1.x, p1.y, p1.z);
			p2 = rot * new Vector3 (Mathf.Cos (6.28318f) * circles[i].radius * sca.x,
						Mathf.Sin (6.28318f) * circles[i].radius * sca.y, 0f);
			p2 += pos;
			GL.Vertex3 (p2.x, p2.y, p2.z);

			GL.End ();
		}

		GL.PopMatrix ();
	}	
	
	void OnPostRender () {
		DrawCircles();
	}
	
	/// <summary>
	/// Also draws in the scene view, so circles show while editing.
	/// </summary>
	void OnDrawGizmos () {
		DrawCircles();
	}
}
