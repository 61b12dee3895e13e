/*
 * Shows a modal popup over a dark backdrop, either as a sprite sequence in the item image or by
 * making an outside object follow that image's transform, with Yes/No buttons wired to caller
 * callbacks. Callers set callbacks with SetCallbacks, then call Show or ShowAnimated, and close
 * with Hide or HideAnimated. The showing flag is set in SwitchOnBlack and cleared in
 * DoSwithcOffBlack, and it gates every show and hide, so a second show is ignored until the popup
 * has closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoSingleton<Popup>
{
    public Animator anim;

    public Image item;
    public ImageAnimator ianimator;

    /// <summary>
    /// Set by SetCallbacks; either may be null, and then Yes or No does nothing.
    /// </summary>
    Action onYes;
    Action onNo;
    public GameObject btnYes;
    public GameObject btnYesCenter;
    public GameObject btnNo;
    public GameObject black;

    Transform target;
    public Transform scaler;

    bool showing = false;

    void Start()
    {
        target = item.transform;
    }

    Transform shownObject;

    /// <summary>
    /// Runs after the animator has posed item and scaler this frame, so the followed object copies
    /// the current pose, not last frame's.
    /// </summary>
    void LateUpdate()
    {
        if (target != null && shownObject != null)
        {
            shownObject.position = target.position;
            shownObject.rotation = target.rotation;
            shownObject.localScale = scaler.localScale;
        }
    }

    /// <summary>
    /// Only Yes shows the centred Yes button, only No shows No, both show Yes and No, and neither
    /// leaves all three hidden.
    /// </summary>
    public void SetCallbacks(Action onYes = null, Action onNo = null)
    {
        this.onYes = onYes;
        this.onNo = onNo;

        btnYes.SetActive(false);
        btnYesCenter.SetActive(false);
        btnNo.SetActive(false);

        if (onNo == null)
        {
            if (onYes != null)
            {
                btnYesCenter.SetActive(true);
            }
        }
        else
        if (onYes == null)
        {
            if (onNo != null)
            {
                btnNo.SetActive(true);
            }
        }
        else
        {
            btnYes.SetActive(true);
            btnNo.SetActive(true);
        }
    }

    /// <summary>
    /// Clears every trigger so one left unconsumed by an earlier call cannot fire after the new
    /// one; the type is matched by its enum name.
    /// </summary>
    void ResetTriggers()
    {
        foreach (var param in anim.parameters)
        {
            if (param.type.ToString() == "Trigger")
            {
                anim.ResetTrigger(param.name);
            }
        }
    }

    public void ShowAnimated(List<Sprite> sprites)
    {
        if (showing)
            return;
        shownObject = null;
        item.gameObject.SetActive(true);
        ianimator.sprites.Clear();
        // A null or empty list returns here, with the image already on, without the backdrop or
        // setting showing.
        if (sprites == null || sprites.Count < 1)
        {
            return;
        }
        item.sprite = sprites[0];
        for (int i = 0; i < sprites.Count; i++)
        {
            ianimator.sprites.Add(sprites[i]);
        }
        SwitchOnBlack();
        ResetTriggers();
        anim.SetTrigger("ShowAnimated");
    }

    public void ShowAnimated(GameObject go)
    {
        if (showing)
            return;
        shownObject = go.transform;
        item.gameObject.SetActive(false);
        ianimator.sprites.Clear();
        SwitchOnBlack();
        ResetTriggers();
        anim.SetTrigger("ShowAnimated");
    }

    /// <summary>
    /// The backdrop and showing flag are cleared half a second later by the delayed
    /// DoSwithcOffBlack, so shows during that time are still ignored.
    /// </summary>
    public void HideAnimated()
    {
        if (!showing)
            return;
        SwithcOffBlack();
        ResetTriggers();
        anim.SetTrigger("HideAnimated");
    }

    public void Show(List<Sprite> sprites)
    {
        if (showing)
            return;
        shownObject = null;
        item.gameObject.SetActive(true);
        ianimator.sprites.Clear();
        if (sprites == null || sprites.Count < 1)
        {
            return;
        }
        item.sprite = sprites[0];
        for (int i = 0; i < sprites.Count; i++)
        {
            ianimator.sprites.Add(sprites[i]);
        }
        SwitchOnBlack();
        ResetTriggers();
        anim.SetTrigger("Show");
    }

    public void Show(GameObject go)
    {
        if (showing)
            return;
        shownObject = go.transform;
        item.gameObject.SetActive(false);
        SwitchOnBlack();
        ResetTriggers();
        anim.SetTrigger("Show");
    }

    /// <summary>
    /// Unlike HideAnimated, this clears the backdrop and showing flag at once.
    /// </summary>
    public void Hide()
    {
        if (!showing)
            return;
        DoSwithcOffBlack();
        ResetTriggers();
        anim.SetTrigger("Hide");
    }

    public void Yes()
    {
        if (onYes != null)
            onYes();
    }
    public void No()
    {
        if (onNo != null)
            onNo();
    }

    public Transform GetItemPlace()
    {
        return item.transform;
    }

    void SwitchOnBlack()
    {
        showing = true;
        // A Hide right after HideAnimated leaves a delayed switch-off pending; cancelling it keeps
        // it from hiding this new show's backdrop.
        CancelInvoke("DoSwithcOffBlack");
        black.SetActive(true);
    }

    void SwithcOffBlack()
    {
        Invoke("DoSwithcOffBlack", 0.5f);
    }

    void DoSwithcOffBlack()
    {
        black.SetActive(false);
        showing = false;
    }

    public bool IsShowing()
    {
        return showing;
    }
}
