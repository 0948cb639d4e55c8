/*
 * Drives the player character's appearance and animation clips. Awake registers the static
 * instance and finds the child named monster, whose Animation component plays every clip. It also
 * dresses the jnt_root01 skinned mesh with the current character's material and face texture.
 * Other code calls the play methods to cross-fade between clips, and pauseAnimations and
 * resumeAnimations to freeze and restore them.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerAnimations : MonoBehaviour
{
    [NonSerialized]
    public static PlayerAnimations instance;

    private GameObject monsterObj;

    private SkinnedMeshRenderer charRenderer;

    [NonSerialized]
    public static Texture txtFunny;

    public virtual void Awake()
    {
        PlayerAnimations.instance = this;
        // Searches this object and its children for the first transform named monster; monsterObj
        // stays null if none matches.
        Component[] transforms = this.gameObject.GetComponentsInChildren(typeof(Transform));
        foreach (Transform t in transforms)
        {
            if (t.name == "monster")
            {
                this.monsterObj = t.gameObject;
                break;
            }
        }
        GameObject charObj = GameObject.Find("jnt_root01");
        if (charObj != null)
        {
            this.charRenderer = (SkinnedMeshRenderer)charObj.GetComponent(typeof(SkinnedMeshRenderer));
        }
        // Assets come from a folder chosen by Configuration.currChar. The face texture is cached
        // statically and cleared in OnDestroy, so the next load picks it up for the current
        // character.
        this.charRenderer.material = Resources.Load("res/monsters/char_" + Configuration.currChar + "/material") as Material;
        if (PlayerAnimations.txtFunny == null)
        {
            PlayerAnimations.txtFunny = Resources.Load("res/monsters/char_" + Configuration.currChar + "/face_funny") as Texture;
        }
        this.charRenderer.material.mainTexture = PlayerAnimations.txtFunny;
    }

    public virtual void OnDestroy()
    {
        PlayerAnimations.txtFunny = null;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void pauseAnimations()
    {
        // Speed 0 holds each clip on its current frame; resumeAnimations sets every state back to
        // 1, not to any earlier speed.
        foreach (AnimationState state in this.monsterObj.animation)
        {
            state.speed = 0;
        }
    }

    public virtual void resumeAnimations()
    {
        foreach (AnimationState state in this.monsterObj.animation)
        {
            state.speed = 1;
        }
    }

    public virtual void breakFly()
    {
        this.monsterObj.animation.CrossFade("break", 0.2f);
    }

    public virtual void playIdle()
    {
        this.monsterObj.animation.Play("funny");
    }

    public virtual void playJump()
    {
        this.monsterObj.animation.CrossFade("jump", 0.1f);
        // air is queued to start once the other clips have finished, fading in over 0.3 s.
        this.monsterObj.animation.CrossFadeQueued("air", 0.3f, QueueMode.CompleteOthers);
    }

    public virtual void playFireball()
    {
        this.monsterObj.animation.CrossFade("fireball", 0.2f);
    }

    public virtual void playLunar()
    {
        this.monsterObj.animation.CrossFade("lunar", 0.2f);
    }

    public virtual void playAir()
    {
        this.monsterObj.animation.CrossFadeQueued("air", 0.3f, QueueMode.CompleteOthers);
    }

    public virtual void stopPower()
    {
        this.monsterObj.animation.CrossFade("air", 0.2f);
    }

    public virtual void backFlip()
    {
        // Plays backflip at once, then returns to the funny idle when it completes.
        this.monsterObj.animation.Play("backflip");
        this.monsterObj.animation.CrossFadeQueued("funny", 0.3f, QueueMode.CompleteOthers);
    }
}
