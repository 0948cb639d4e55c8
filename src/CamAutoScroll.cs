/*
 * Moves this object down at moveSpeed units per second while autoscroll is set, and jumps it back
 * to the top once it passes the bottom; the bounds are given in Root's unscaled units.
 */
using UnityEngine;

[System.Serializable]
public class CamAutoScroll : MonoBehaviour
{
	public GameObject Root;
	public float moveSpeed=0.1f;
	public int topY;
	public int bottomY;
	public bool autoscroll=false;
	
	private float startPos;
	private float finalPos;
	private float scaleFactor;
	
	public void Awake()
	{
		// The bounds are scaled once here, so later changes to topY, bottomY or Root's scale are
		// not picked up; topY 500 with a scale of 0.002 gives a start height of 1.
		scaleFactor=Root.transform.localScale.y;
		startPos=topY * scaleFactor;
		finalPos=bottomY * scaleFactor;
	}
	
	public void OnEnable()
	{
		transform.position= new Vector3(transform.position.x, startPos, transform.position.z );
	}
	
	public void Update()
	{
		if(autoscroll)
		{
			transform.position= new Vector3(transform.position.x, transform.position.y - moveSpeed*Time.deltaTime , transform.position.z );
			if(transform.position.y < finalPos)
			{
				// Wrapping resets to the start height and does not carry over the overshoot.
				transform.position= new Vector3(transform.position.x, startPos, transform.position.z );
			}
		}
	}
	
	public void ResetCamPos()
	{
		transform.position= new Vector3(transform.position.x, startPos, transform.position.z );
	}
}
