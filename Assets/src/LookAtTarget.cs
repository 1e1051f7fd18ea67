using UnityEngine;

/// <summary>
/// Turns this object towards the camera, a fixed direction, one target, or the centre of several
/// targets, then scales its Euler angles by angleAllowance.
/// </summary>
public class LookAtTarget: MonoBehaviour
{
	private Transform mTrans;
	
	public Vector3 lookDirection;
	
	public Transform[] targets = new Transform[0];
	public string searchString = string.Empty;
	public Vector3 angleAllowance = Vector3.one;
	public bool reverse;
	public bool useCamera;
	public bool executeOnce;
	public bool useDirection;

	private bool executed;
	
	#region Unity methods
	void Start()
	{
		mTrans = transform;
	}

    void OnDisable()
    {
        // Lets executeOnce objects aim again after being re-enabled.
        executed = false;
    }

    void Update()
	{
        if (executeOnce && executed)
            return;

		if (useCamera && Camera.main)
		{
            //only turns towards the camera while the object is on screen
            if (!Camera.main.IsPointOnScreen(mTrans.position, 0.05f))
			    return;

		    mTrans.LookAt(Camera.main.transform); //rotates so object faces the camera

		    if (reverse == true) //if the object is reversed
		    {
				mTrans.Rotate(0, 180, 0, Space.Self); //180 degree spin around the y-axis
		    }
		}
		else if (useDirection)
		{
			mTrans.LookAt(mTrans.position + this.lookDirection);
			
			if (reverse == true) //if the object is reversed
			{
				mTrans.Rotate(0, 180, 0, Space.Self); //180 degree spin around the y-axis
			}
		}
		else if (targets.Length == 1)
		{
			//Checks to make sure there is a target to seek
			if (targets[0])
			{
				mTrans.LookAt(targets[0]);
				
				if (reverse == true)
				{
					mTrans.Rotate(0, 180, 0, Space.Self); //180 degree spin around the y - axis
				}
			}
		}
		else if (targets.Length > 0)
		{
			Vector3 position = Vector3.zero;

			int validCount = 0;
			for (int targIT = 0; targIT < targets.Length; ++targIT)
			{
				if (targets[targIT])
				{
					position += targets[targIT].position;
					validCount += 1;
				}
			}
			
			// Only aims when at least one target exists, so the centre is never divided by zero.
			if (validCount > 0)
			{
				position /= validCount;
				mTrans.LookAt(position);
				
				if (reverse == true)
				{
					mTrans.Rotate(0, 180, 0, Space.Self); //180 degree spin around the y - axis
				}
			}
		}
		else if (!string.IsNullOrEmpty(searchString))
		{
			GameObject foundTarget = GameObject.Find(searchString);
			if (foundTarget)
			{
				// The found object is used from the next frame on. Returning here leaves executed
				// false, so executeOnce still gets its one aim.
				targets = new Transform[] { foundTarget.transform };
				return;
			}
		}

		// Also runs when nothing was aimed, for example off screen with no direction or targets,
		// so executeOnce can be used up without a turn.
		ClampAngles();

        executed = true;
	}
	#endregion

	#region Private methods
	/// <summary>
	/// Scales the euler angles by the allowed amount per axis
	/// </summary>
	void ClampAngles()
	{
		Vector3 newRotation = mTrans.rotation.eulerAngles;
		// Euler angles are in 0 to 360, so an allowance of 0 on an axis pins it to 0 and 0.5 maps
		// 350 degrees to 175.
		newRotation.Scale(angleAllowance);
		mTrans.rotation = Quaternion.Euler(newRotation);
	}
	#endregion
}
