/*
 * Scrolls this object's main texture diagonally, with the offset growing with elapsed game time
 * times scrollSpeed.
 */
using UnityEngine;

public class FenceTextureOffset : MonoBehaviour
{
	public float scrollSpeed;
	
	public FenceTextureOffset ()
	{
		this.scrollSpeed = .1f;
	}
	
	public  void FixedUpdate ()
	{
		float offset = (Time.time * this.scrollSpeed);
        this.renderer.material.mainTextureOffset = new Vector2(-offset, -offset);
	}
}
