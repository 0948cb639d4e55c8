/*
 * Copies the assigned camera's rotation onto this object every frame, leaving its position alone.
 */
using UnityEngine;
[System.Serializable]
public class CloneCameraRotation : MonoBehaviour
{
	public Camera toCloneCamera = null;
	public virtual void  Start ()
	{
	}
	public virtual void  Update ()
	{
		transform.rotation = toCloneCamera.transform.rotation;
	}
	public virtual void  Main (){}
}
