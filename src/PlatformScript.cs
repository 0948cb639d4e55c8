/*
 * Runs one platform of an endless course. It recycles itself ahead once it falls behind the view,
 * and paints itself with a quest color while a color quest is active. It drops away after too many
 * touches. The current world's texture is loaded once into a static and cleared on destroy.
 * Touches take two steps: OnTriggerEnter records the platform as lastPlatformTouched and reports
 * its color, then platformTouched or onCenterCoincidence act on that recorded platform, so they
 * must follow a trigger.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlatformScript : MonoBehaviour
{
    [NonSerialized]
    public static PlatformScript lastPlatformTouched;

    private MeshRenderer rockRenderer;

    private ParticleEmitter shootEmitter;

    [NonSerialized]
    public static Texture platfTexture;

    /// <summary>
    /// Quest color index for this platform; 0 is the normal look.
    /// </summary>
    private int currentColor;

    /// <summary>
    /// Color currently applied via texture offset; INVALID_COLOR marks a pending repaint that
    /// Update applies from currentColor.
    /// </summary>
    private int meshColor;

    [NonSerialized]
    public static readonly int INVALID_COLOR =  - 1;

    [NonSerialized]
    public static int MIN_COLOR = 1;

    [NonSerialized]
    public static int MAX_COLOR = 5;

    private Color colorPaint;

    private bool canRespawn;

    private Transform rock;

    public int touchCount;

    public float fallMultiplier;

    /// <summary>
    /// Touches tolerated before falling; with level difficulty 1 this is 1, so the second touch
    /// starts the fall.
    /// </summary>
    private int maxTouchAlloweds;

    public virtual void Awake()
    {
        this.rock = this.transform.Find("rock");
        this.rockRenderer = (MeshRenderer)this.rock.GetComponent(typeof(MeshRenderer));
        this.shootEmitter = (ParticleEmitter)this.transform.Find("ParticleShoot").GetComponent(typeof(ParticleEmitter));
        this.shootEmitter.emit = false;
        this.meshColor = INVALID_COLOR;
        // Only the first platform to wake loads the texture; a world id outside 0–3 leaves it
        // null.
        if (PlatformScript.platfTexture == null)
        {
            int world = Configuration.instance.getCurrentWorld();
            switch (world)
            {
                case 3:
                    PlatformScript.platfTexture = Resources.Load("res/platforms/orange_txt") as Texture;
                    break;
                case 0:
                    PlatformScript.platfTexture = Resources.Load("res/platforms/spiral_txt") as Texture;
                    break;
                case 1:
                    PlatformScript.platfTexture = Resources.Load("res/platforms/space_txt") as Texture;
                    break;
                case 2:
                    PlatformScript.platfTexture = Resources.Load("res/platforms/psico_txt") as Texture;
                    break;
            }
        }
        this.rockRenderer.material.mainTexture = PlatformScript.platfTexture;
        // Half scale shows one quadrant of the texture; paintToNormal and paintToColor choose the
        // quadrant by offset.
        this.rockRenderer.renderer.material.mainTextureScale = new Vector2(0.5f, 0.5f);
        this.maxTouchAlloweds = 2 - Configuration.instance.getLevelDiff();
    }

    public virtual void OnDestroy()
    {
        PlatformScript.platfTexture = null;
    }

    public virtual void Update()
    {
        // Once more than the respawn offset behind the level distance, the platform is recycled,
        // but not while its touch animation plays.
        if (this.transform.position.z < Level.instance.getDistance() - PlatformsController.distanceOffScreenPlatformToRespawn)
        {
            if (this.rock.animation.IsPlaying("touch"))
            {
                return;
            }
            this.respawnAhead(false);
        }
        // During a quest, repaint only when pending; outside one, revert to normal once if a color
        // is still applied.
        if (LevelController.isOnColorQuest())
        {
            if (this.meshColor == INVALID_COLOR)
            {
                if (this.currentColor == 0)
                {
                    this.paintToNormal();
                }
                else
                {
                    this.paintToColor();
                }
            }
        }
        else
        {
            if (this.meshColor != 0)
            {
                this.paintToNormal();
            }
        }
        // Fall speed grows by 15 per second, so after about 1 s the platform has dropped roughly
        // 7.5 units.
        if (this.touchCount > this.maxTouchAlloweds)
        {
            this.fallMultiplier += Time.deltaTime * 15;
            float newY =  this.transform.position.y - Time.deltaTime * this.fallMultiplier;
            Vector3 position =  this.transform.position;
            position.y = newY;
            this.transform.position = position;
        }
    }

    public virtual void OnBecameVisible()
    {
        // Update runs only while some camera sees the platform.
        this.enabled = true;
    }

    public virtual void OnBecameInvisible()
    {
        this.enabled = false;
    }

    public virtual void respawnAhead(bool firstPlatform)
    {
        if (LevelController.isOnColorQuest())
        {
            this.setQuestColor();
        }
        this.touchCount = 0;
        this.fallMultiplier = 0;
        int diff =  Level.instance.getInLevelDiff();
        // The first platform goes to the origin; others get a position from PlatformsController
        // for the current in-level difficulty.
        this.transform.position = firstPlatform ? Vector3.zero : PlatformsController.instance.GetRandomPlatformPosition(diff);
        // Tilts about z by the x coordinate taken as degrees, then turns by a random multiple of
        // 90° about y.
        this.transform.rotation = Quaternion.Euler(0, 0, this.transform.position.x);
        this.transform.rotation *= Quaternion.Euler(0, 90 * UnityEngine.Random.Range(0, 4), 0);
        // Higher difficulty shrinks the platform, from 1.5 at 0 down to 1 at 3 or 4; any other
        // value keeps the previous scale.
        switch (diff)
        {
            case 0:
                this.transform.localScale = new Vector3(1.5f, 1, 1.5f);
                break;
            case 1:
                this.transform.localScale = new Vector3(1.3f, 1, 1.3f);
                break;
            case 2:
                this.transform.localScale = new Vector3(1.15f, 1, 1.15f);
                break;
            case 3:
            case 4:
                this.transform.localScale = new Vector3(1, 1, 1);
                break;
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        LevelController.instance.onPlatformColorTrigger(this.currentColor);
        PlatformScript.lastPlatformTouched = this;
    }

    public virtual void setQuestColor()
    {
        // Integer Random.Range excludes its upper bound, so with MAX_COLOR 5 this yields 0 to 3,
        // and 0 paints normal.
        this.currentColor = UnityEngine.Random.Range(0, MAX_COLOR - 1);
        this.colorPaint = ColorManager.getColor(this.currentColor);
        this.meshColor = INVALID_COLOR;
    }

    public virtual void clearQuestColor()
    {
        this.currentColor = 0;
        // Clearing plays the center particle burst and marks the mesh for a repaint to normal.
        this.StartCoroutine_Auto(this.centerEffectEmmit());
        this.colorPaint = ColorManager.getColor(this.currentColor);
        this.meshColor = INVALID_COLOR;
    }

    public virtual void onCenterCoincidence()
    {
        // Acts on the last triggered platform, which may not be this one.
        PlatformScript.lastPlatformTouched.StartCoroutine_Auto(PlatformScript.lastPlatformTouched.centerEffectEmmit());
    }

    public virtual void platformTouched()
    {
        // Counts a touch on the last entered platform and plays its touch animation, then clears
        // the reference so each trigger is counted once.
        PlatformScript.lastPlatformTouched.touchCount++;
        PlatformScript.lastPlatformTouched.rock.animation.Play("touch");
        PlatformScript.lastPlatformTouched = null;
    }

    private IEnumerator centerEffectEmmit()
    {
        this.shootEmitter.emit = true;
        // Emits for half the emitter's minimum particle energy.
        yield return new WaitForSeconds(this.shootEmitter.minEnergy / 2);
        this.shootEmitter.emit = false;
    }

    private void paintToNormal()
    {
        this.rockRenderer.renderer.material.mainTextureOffset = new Vector2(0, 0.5f);
        this.meshColor = 0;
        this.currentColor = 0;
    }

    private void paintToColor()
    {
        // Colors other than 1 to 3 still record meshColor but leave the offset as it was.
        this.meshColor = this.currentColor;
        switch (this.currentColor)
        {
            case 2:
                this.rockRenderer.renderer.material.mainTextureOffset = new Vector2(0.5f, 0);
                break;
            case 1:
                this.rockRenderer.renderer.material.mainTextureOffset = new Vector2(0.5f, 0.5f);
                break;
            case 3:
                this.rockRenderer.renderer.material.mainTextureOffset = new Vector2(0, 0);
                break;
        }
    }
}
