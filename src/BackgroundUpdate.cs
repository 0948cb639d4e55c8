/*
 * Animates three background cone meshes so the scenery scrolls with distance traveled and changes
 * with the player's speed. Awake chooses textures for the current world. LateUpdate then derives a
 * scale level from speed, steps a stored level toward it, scrolls texture offsets by distance and
 * time, and lets rescaleTextures ease the back texture's tiling toward that level. The static
 * restart flag, set in Start and by restartBackgroud, makes the next unpaused LateUpdate reset the
 * scale to zero.
 */
using UnityEngine;
[System.Serializable]
public class BackgroundUpdate : MonoBehaviour
{
	public float scrollSpeed = 0.07f;
	public int distanceToStartSwitching = 100;
	private Transform coneFront;
	private Transform coneBack;
	private Transform coneHole;
	private MeshRenderer meshRenderBack;
	private MeshRenderer meshRenderFront;
	private MeshRenderer meshRendererHole;
	private float currentSpeedTimer = 0f;
	public int fixedScale = 0;
	[System.NonSerialized]
	public static bool restart = false;
	private float currScale = 0f;
	private float frontFade = 0f;
	public virtual void  Awake ()
	{
		coneFront = transform.Find("backgroundConeFront");
		coneBack = transform.Find("backgroundConeBack");
		coneHole = transform.Find("backgroundConeHole");
		meshRenderBack = (MeshRenderer)coneBack.GetComponent(typeof(MeshRenderer));
		meshRenderFront = (MeshRenderer)coneFront.GetComponent(typeof(MeshRenderer));
		meshRendererHole = (MeshRenderer)coneHole.GetComponent(typeof(MeshRenderer));
		int curWorld = Configuration.instance.getCurrentWorld();
		// Worlds 0 to 3 each get their own texture set, and any other world keeps the materials'
		// existing textures.
		if (curWorld == 3)
		{
			meshRenderFront.material.mainTexture = Resources.Load("res/background/txtr_CF_purple") as Texture;
			meshRenderBack.material.mainTexture = Resources.Load("res/background/txtr_CB_purple") as Texture;
			meshRendererHole.material.mainTexture = Resources.Load("res/background/txtr_CH_purple") as Texture;
		}
		else
		{
			if (curWorld == 0)
			{
				meshRenderFront.material.mainTexture = Resources.Load("common/txtr_CF_purple") as Texture;
				meshRenderBack.material.mainTexture = Resources.Load("res/background/txtr_CB_purple") as Texture;
				meshRendererHole.material.mainTexture = Resources.Load("common/txtr_CH_purple") as Texture;
			}
			else
			{
				if (curWorld == 1)
				{
					meshRenderFront.material.mainTexture = Resources.Load("common/txtr_CF_blue") as Texture;
					meshRenderBack.material.mainTexture = Resources.Load("res/background/txtr_CB_blue") as Texture;
					meshRendererHole.material.mainTexture = Resources.Load("common/txtr_CH_blue") as Texture;
				}
				else
				{
					if (curWorld == 2)
					{
						meshRenderFront.material.mainTexture = Resources.Load("common/txtr_CF_orange") as Texture;
						meshRenderBack.material.mainTexture = Resources.Load("res/background/txtr_CB_orange") as Texture;
						meshRendererHole.material.mainTexture = Resources.Load("common/txtr_CH_orange") as Texture;
					}
				}
			}
		}
	}
	public virtual void  Start ()
	{
		restart = true;
	}
	public virtual void  LateUpdate ()
	{
		if (Level.instance.isPaused())
		{
			return;
		}
		if (restart)
		{
			restartParams();
		}
		float distanceValue = Level.instance.getDistance();
		// Distance is clamped to at least 1 before it drives the scroll offsets.
		if (distanceValue < 1)
		{
			distanceValue = 1;
		}
		currentSpeedTimer = currentSpeedTimer + Time.deltaTime;
		int iTargetScale = 0;
		float playerSpeed = PlayerController.instance.getSpeed();
		if (playerSpeed > 0)
		{
			// The target scale is speed / 6.5 rounded down, capped at 9. For example, speed 13 gives 2
			// and speed 9 gives 1.
			iTargetScale = (int)(playerSpeed / 6.5f);
			if (iTargetScale > 9)
			{
				iTargetScale = 9;
			}
		}
		// The front cone's target alpha grows by 0.07 per scale level, so level 2 aims at 0.14.
		frontFade = Mathf.Lerp(frontFade, 0.07f * iTargetScale, Time.deltaTime);
		if (iTargetScale != fixedScale)
		{
			// Higher targets are followed one level per frame. Lower targets drop one level only
			// after more than 2 seconds since the last change, so brief slowdowns leave the scale
			// alone.
			if (iTargetScale > fixedScale)
			{
				fixedScale++;
				currentSpeedTimer = 0;
			}
			else
			{
				if (iTargetScale < fixedScale)
				{
					if (currentSpeedTimer > 2)
					{
						fixedScale--;
						currentSpeedTimer = 0;
					}
				}
			}
		}
		// The back layer scrolls faster than the front; at distance 300 the back offset is 12 % 10
		// = 2 and the front about 8.57.
		float backOffsetX = (distanceValue / 25) % 10;
		float frontOffsetX = (distanceValue / 35) % 10;
		float offsetY = Time.time * scrollSpeed % 1;
		meshRenderBack.renderer.material.mainTextureOffset = new Vector2(backOffsetX, offsetY);
		meshRenderFront.renderer.material.mainTextureOffset = new Vector2(frontOffsetX, offsetY);
		// The front alpha is applied only inside rescaleTextures, so it updates only while the
		// displayed scale is still converging.
		if (currScale != fixedScale)
		{
			rescaleTextures();
		}
	}
	public static void  restartBackgroud ()
	{
		restart = true;
	}
	private void  restartParams ()
	{
		fixedScale = 0;
		currScale = 0;
		restart = false;
		rescaleTextures();
	}
	private void  rescaleTextures ()
	{
		float diff = fixedScale - currScale;
		// Shifts the back texture sideways by the remaining gap between levels, replacing the
		// offset set earlier in this frame.
		meshRenderBack.renderer.material.mainTextureOffset = new Vector2(meshRenderBack.renderer.material.mainTextureOffset.x - diff, Time.time * scrollSpeed);
		currScale = Mathf.Lerp(currScale, fixedScale, Time.deltaTime);
		// Horizontal tiling is 10 minus the displayed level, so level 3 gives 7 repeats across and
		// 10 along.
		meshRenderBack.renderer.material.mainTextureScale = new Vector2((10 - currScale), 10);
		Color color = meshRenderFront.renderer.material.color;
		color.a = frontFade;
		meshRenderFront.renderer.material.color = color;
	}
	public virtual void  Main (){}
}
