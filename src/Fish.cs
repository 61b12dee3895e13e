/*
 * A fish that pops up with a thought balloon. Show turns both animated parts on and triggers them,
 * and 0.6 seconds later the balloon appears and the talk sound loops. Hide plays the reverse, and
 * after 1 second Hided turns the object off if it must not appear again. Press and Release swap in
 * a pop-eyed sprite while the fish is showing, and the SpriteButton is enabled only while the
 * balloon is up.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fish : MonoBehaviour {
    public Animator fish, balloon;

    private bool showing;

    public Sprite           popEyedFish;
    private SpriteRenderer  sr;
    private SpriteButton    sb;

    private bool            dontShowAgain;

    private Sprite           storedSprite;

    // Use this for initialization
    void Start () {
        fish.gameObject.SetActive( false );
        balloon.gameObject.SetActive( false );
        Bearm.Instance().RegisterFish( this );

        sr = fish.GetComponent< SpriteRenderer >();

        sb = GetComponent<SpriteButton>();
        if ( sb != null )
        {
            sb.Init();
            sb.enabled = false;
        }
    }
	
    public void Show()
    {
        if ( dontShowAgain )
        {
            return;
        }

        fish.gameObject.SetActive( true );
        balloon.gameObject.SetActive( true );

        AudioPlayer.Instance().Play(Sounds.Instance().fishShow);

        fish.ResetTrigger("Hide");
        fish.SetTrigger("Show");
        // ShowBallon checks showing again because Hide may run during this 0.6 second wait; Hide
        // also cancels the pending call.
        Invoke("ShowBallon", 0.6f);
        showing = true;
    }

   /// <summary>
   /// Hide calls this after 1 second, giving the hide animation time to play before the object is
   /// turned off.
   /// </summary>
   public void Hided()
    {
        if ( dontShowAgain )
        {
            gameObject.SetActive( false );
        }
    }

    void ShowBallon()
    {
        if ( !showing )
        {
            return;
        }

        if ( sb != null )
        {
            sb.enabled = true;
        }

        balloon.ResetTrigger("Hide");
        balloon.SetTrigger("Show");

        AudioPlayer.Instance().Play(Sounds.Instance().fishTalk, true, true);
    }

    public void Hide( bool dontShowAgain = false )
    {
        // Stored even when not showing, so it still blocks later Show calls; once set, it stays.
        this.dontShowAgain = this.dontShowAgain || dontShowAgain;

        if ( !showing )
        {
            return;
        }

        // Release must run before showing is cleared, because it does nothing once showing is
        // false; it puts back any sprite swapped in by Press.
        Release();

        AudioPlayer.Instance().Stop(Sounds.Instance().fishTalk);
        AudioPlayer.Instance().Play(Sounds.Instance().fishHide);

        CancelInvoke("ShowBallon");
        balloon.ResetTrigger("Show");
        balloon.SetTrigger("Hide");

        fish.SetTrigger("Hide");


        // Hided runs for every hide but only deactivates the object when dontShowAgain is set.
        Invoke("Hided", 1f);

        if ( sb != null )
        {
            sb.enabled = false;
        }
        showing = false;
    }

    public bool IsShowing()
    {
        return showing;
    }

    public void ChangeThoughts( List< Sprite > sprites )
    {


        SpriteAnimator anim = balloon.GetComponentInChildren<SpriteAnimator>();

        if ( anim == null )
        {
            return;
        }

        // The balloon's sprite list is replaced in place; if the balloon has no SpriteAnimator the
        // new thoughts are ignored.
        anim.sprites.Clear();

        for (int i = 0; i < sprites.Count; i++)
        {
            anim.sprites.Add(sprites[i]);
        }
    }

    public void Press()
    {
        if (!showing)
        {
            return;
        }

        // The current sprite is kept and the animator is disabled, so the pop-eyed sprite stays
        // until Release turns the animator back on.
        storedSprite = sr.sprite;

        fish.enabled = false;

        sr.sprite = popEyedFish;

        AudioPlayer.Instance().Stop(Sounds.Instance().fishTalk);
        AudioPlayer.Instance().Play(Sounds.Instance().fishTouch);
    }

    public void Release()
    {
        if ( !showing )
        {
            return;
        }

        if (sr != null && fish != null)
        {
            sr.sprite = storedSprite;
            fish.enabled = true;


            // Restarts the looping talk sound that Press stopped.
            if (showing)
            {
                AudioPlayer.Instance().Play(Sounds.Instance().fishTalk, true, true);
            }
        }
    }
}
