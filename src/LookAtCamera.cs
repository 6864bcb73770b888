using UnityEngine;

public class LookAtCamera : MonoBehaviour
{	
	// Update is called once per frame
	void Update () 
	{
		// Turns every frame to face the main camera, the one tagged MainCamera.
		transform.LookAt (Camera.main.transform);
	}
}
