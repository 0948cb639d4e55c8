/*
 * Animates the menu background made of three child cones. Awake finds the front, back and hole
 * cones and loads a texture onto each. Start, which runs after Awake, retiles the back texture and
 * sets the front cone's transparency. LateUpdate scrolls the front and back textures vertically
 * with time. The hole texture is not scrolled.
 */
using UnityEngine;

public class MenuBackgoundUpdate : MonoBehaviour
{

	public float scrollSpeed;
	private Transform coneFront;
	private Transform coneBack;
    private Transform coneHole;

	private MeshRenderer meshRenderBack;
    private MeshRenderer meshRenderFront;
    private MeshRenderer meshRendererHole;

	public MenuBackgoundUpdate()
	{
		this.scrollSpeed = 0.07f;
	}
	
	public void  Awake ()
	{		
		// The children are found by exact name. Every later step expects all three to exist.
		coneFront = this.transform.Find("backgroundConeFront");
		coneBack = this.transform.Find("backgroundConeBack");
        coneHole = this.transform.Find("backgroundConeHole");
		
		this.meshRenderBack = (MeshRenderer)this.coneBack.GetComponent(typeof(MeshRenderer));
		this.meshRenderFront = (MeshRenderer)this.coneFront.GetComponent(typeof(MeshRenderer));
        this.meshRendererHole = (MeshRenderer)this.coneHole.GetComponent(typeof(MeshRenderer));
		
		// Resources.Load returns null for a path it cannot find, and the as cast then assigns null
		// as the texture.
		this.meshRenderFront.material.mainTexture = Resources.Load("common/txtr_CF_orange") as Texture;
		this.meshRenderBack.material.mainTexture = Resources.Load("res/background/txtr_CB_orange") as Texture;
        this.meshRendererHole.material.mainTexture = Resources.Load("common/txtr_CH_orange") as Texture;

	}

	public void Start ()
	{
        this.rescaleTextures();
	}
	
	public void LateUpdate ()
	{
        // Multiplication binds before %, so the offset wraps within 0 to 1. For example, at 20 s:
        // 20 × 0.07 = 1.4, and 1.4 % 1 = 0.4.
        float uvOffset = Time.time * this.scrollSpeed % 1;
		this.meshRenderBack.renderer.material.mainTextureOffset = new Vector2(0, uvOffset);
        this.meshRenderFront.renderer.material.mainTextureOffset = new Vector2(0, uvOffset);
	}
	

	private void rescaleTextures ()
	{
		// With offx = 5, the back texture tiles 5 × 10 and the front cone's alpha becomes 0.1 × 5
		// = 0.5.
		float offx = 5;
        this.meshRenderBack.renderer.material.mainTextureScale = new Vector2(10-offx, 10);

        Color newc = this.meshRenderFront.renderer.material.color;
        newc.a = 0.1f*offx;
        this.meshRenderFront.renderer.material.color = newc;
	}
}
