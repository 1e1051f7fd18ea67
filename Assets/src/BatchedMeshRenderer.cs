/*
 * Draws a mesh through MeshDrawManager instead of a MeshRenderer, in edit mode as well as play
 * mode. OnEnable submits the mesh with its current transform and keeps the returned handle. Update
 * pushes a new matrix when the object moves, and OnDisable removes the mesh and clears the handle.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
public class BatchedMeshRenderer : MonoBehaviour {

	public Material material;
	public bool castShadows;
	public bool recieveShadows;
	public bool isDynamic;
	public Camera renderCameraOverride;
	public MaterialPropertyBlock properties;
	public MeshDrawManager.MeshProperties meshProps;

	Vector3 prevPosition;
	Quaternion previousRotation;
	
	MeshFilter mf;
	Transform tf;

	void Awake(){
		mf = GetComponent<MeshFilter>();
		tf = GetComponent<Transform>();
	}

	void OnEnable(){
		meshProps = MeshDrawManager.SubmitMesh(mf.sharedMesh, Matrix4x4.TRS(tf.position, tf.rotation, tf.lossyScale), material, gameObject.layer, renderCameraOverride, 0, properties, castShadows, recieveShadows);
	}

	void Update(){
		// In play mode only dynamic objects track their transform; in edit mode it is always
		// tracked, so moving the object in the editor updates the drawing.
		if(isDynamic || !Application.isPlaying){
			Vector3 pos = transform.position;
			Quaternion rot = transform.rotation;
			// Only position and rotation are compared, so a change of scale alone sends no new
			// matrix.
			if(pos != prevPosition || rot != previousRotation){
				meshProps.SetMatrix(transform.localToWorldMatrix);
			}
			prevPosition = pos;
			previousRotation = rot;
		}
	}

	void OnDisable(){
		MeshDrawManager.RemoveMesh(meshProps);
		meshProps = null;
	}

	public void SetVertexColors(Color[] colors){
		// The handle is null while disabled. The color count must equal the existing one, and
		// colors are copied element by element before the manager is marked dirty.
		if(meshProps == null){
			return;
		}
		if(meshProps.colors.Length != colors.Length){
			Debug.LogError("Wrong number of vertices", this);
			return;
		}
		for(int i=0; i<colors.Length; i++){
			meshProps.colors[i] = colors[i];
		}
		MeshDrawManager.SetDirty();
	}

}
