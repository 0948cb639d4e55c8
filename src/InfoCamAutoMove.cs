/*
 * Moves this object down at moveSpeed units per second without end, jumping back to 3000
 * Root-scaled units whenever it drops below -3000; reset puts it at the start height and also runs
 * once on Start.
 */
using UnityEngine;

[System.Serializable]
public class InfoCamAutoMove : MonoBehaviour
{
	public GameObject Root;
	public float moveSpeed=0.1f;
	
	private float startPos;
	private float finalPos;
	private float scaleFactor;
	
	public void Start()
	{
		// The bounds are read from Root's scale once, so a later scale change does not move them.
		scaleFactor=Root.transform.localScale.y;
		startPos=3000 * scaleFactor;
		finalPos=-3000 * scaleFactor;
		reset();
	}
	
	public void reset()
	{
		transform.position= new Vector3(transform.position.x, startPos, transform.position.z );
	}
	
	public void Update()
	{
		transform.position= new Vector3(transform.position.x, transform.position.y - moveSpeed*Time.deltaTime , transform.position.z );
		if(transform.position.y < finalPos)
		{
			transform.position= new Vector3(transform.position.x, startPos, transform.position.z );
		}
	}
}
