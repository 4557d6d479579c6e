/*
 * Runs the press feedback for a UI button on the same object: a tween on press and release, one
 * sound effect per press, and a short window after each click in which the UI camera accepts no
 * input. OnPress drives the animations and sound, while the UIButton click event drives the input
 * lock. The lock is shared by every instance through static fields. The first lock saves the
 * camera's event mask and sets it to zero, and the mask is restored only when the shared count
 * drops back to zero.
 */
using UnityEngine;
using System.Collections;
using SolteDor;

public class ButtonActionManager : MonoBehaviour
{
    [SerializeField]
    enum AnimationType
    {
        Bound,
        Scale,
        None,
        Story,
    }

    public enum SoundType
    {
        None = 0,

        Positive,
        Negative,
        Other1,
        Other2,
        Other3
    }

    /// <summary>
    /// Camera event mask saved by the first active lock, null while no lock is held. It is static,
    /// so it is shared by all buttons.
    /// </summary>
    private static int? defaultLayerMask;
    /// <summary>
    /// Number of outstanding locks across all buttons. The mask is restored only when this reaches
    /// zero.
    /// </summary>
    private static int LockCount = 0;
    // This button's locks that are not yet released.
    private int heldLockCount = 0;
    private UIButton uiButton;
    private UICamera uiCamera;
    /// <summary>
    /// Factors multiplied component-wise with mScale, so each tween stays relative to the target's
    /// original scale. For example, mScale (2,2,1) gives a pressed size of (1.8,1.8,0.9).
    /// </summary>
    private Vector3 big = new Vector3(1.2f, 1.2f, 1.2f);
    private Vector3 middle = new Vector3(1f, 1f, 1f);
    private Vector3 small = new Vector3(0.9f, 0.9f, 0.9f);
    /// <summary>
    /// Story tweens scale these local positions by mScale as well. With mScale (1,1,1), the press
    /// target is (-65,-340,0) and the release target is (-52,-331,0).
    /// </summary>
    private Vector3 story_position = new Vector3(-52f, -331f, 0);
    private Vector3 story_position_press = new Vector3(-65f,-340f, 0);
    private Vector3 story_scale_press = new Vector3(1.1f, 1.1f, 1.1f);
    private float duration = 0.2f;

    [Header("■SE音設定")]
    [SerializeField]
    float volume = 1f;
    [SerializeField]
    float pitch = 1f;
    [SerializeField]
    SoundType soundType = SoundType.Positive;

    Vector3 touchStartPos;
    Vector3 touchEndPos;

    [Header("■アニメーション設定")]
    [SerializeField]
    Transform tweenTarget = null;
    /// <summary>
    /// Scale of tweenTarget captured once in Start. Every tween and ResetScale return to it or
    /// scale from it.
    /// </summary>
    Vector3 mScale;
    [SerializeField]
    AnimationType animationType = AnimationType.Bound;

    [Header("■該当するSE音がない場合はこちらで設定.")]
    [SerializeField]
    AudioClip audioClip;

    /// <summary>
    /// Guards the setup in Start so it runs once, even when OnPress calls Start early.
    /// </summary>
    private bool mStarted = false;

    //iOSはタッチ時のSE音が２回タッチしているため、１回分を無視する
    bool isSounded = false;

    [Header("■連打対応")]
    [SerializeField]
    bool repeatButtonFlag = true;

    [SerializeField]
    [Header("■連打で押せない時間の設定")]
    private float ButtonInhibitTime = 0.3f;

    void Awake()
    {
        uiButton = this.gameObject.GetComponent<UIButton>();
        if (uiButton != null)
        {
            EventDelegate.Add( uiButton.onClick, this.onClick);
        }
        var uiCameraObj = GameObject.Find("UI Root/Camera");
        if( uiCameraObj != null )
        {
            uiCamera = uiCameraObj.GetComponent<UICamera>();
        }
        else
        {
            uiCamera = GameObject.FindObjectOfType<UICamera>();
        }
        isSounded = false;
    }

    void Start()
    {
        // OnPress can arrive before Unity calls Start, so this setup may run from either path.
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null)
            {
                tweenTarget = transform;
            }
            mScale = tweenTarget.localScale;
            uiButton = this.gameObject.GetComponent<UIButton>();
            if (uiButton != null)
            {
                EventDelegate.Add( uiButton.onClick, this.onClick);
            }
        }
    }

    public void onClick()
    {
        // The lock coroutine can only start on an active object. Clicks while the object is
        // inactive are ignored.
        if( repeatButtonFlag && gameObject.activeInHierarchy )
        {
            StartCoroutine(LockDisplay());
        }
    }

    public void OnEnable()
    {
        ResetScale();
    }

    public void OnDisable()
    {
        ResetScale();
        // Deactivating the object stops LockDisplay before its own Unlock runs, so the locks this
        // button still holds are released here.
        for (; heldLockCount > 0; heldLockCount--)
        {
            Unlock();
        }
    }

    public void OnPress(bool isPressed)
    {
        if (enabled)
        {
            // Ensures tweenTarget and mScale are set before any tween uses them.
            if (!mStarted)
            {
                Start();
            }
            if (isPressed)
            {
                touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
                // Delays the tap sound by 0.1 s so that a drag can be told apart from a tap. The
                // release branch below plays it instead if the finger lifts first.
                Invoke("PlayTapSE", 0.1f);

                PlayTouchAnimation();
            }
            else
            {
                PlayReleaseAnimation();
                // The release path and PlayTapSE share isSounded so that each press sounds once.
                // On a quick tap, release plays and sets the flag, and the delayed PlayTapSE then
                // clears it silently. On a long press, PlayTapSE plays first, and release clears
                // the flag and returns.
                if (isSounded)
                {
                    isSounded = false;
                    return;
                }
                PlayButtonSE();
                isSounded = true;
            }
        }
    }
    private void PlayTapSE()
    {
        if (isSounded)
        {
            isSounded = false;
            return;
        }
        isSounded = true;
        touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

        // Movement since the press, in screen pixels. A move of 25 or more on either axis counts
        // as a drag and plays no sound, although the flag is still set.
        Vector3 swipeVec = touchEndPos - touchStartPos;

        if (Mathf.Abs(swipeVec.x) < 25.0f && Mathf.Abs(swipeVec.y) < 25.0f)
        {
            PlayButtonSE();
        }
    }

    private void PlayTouchAnimation()
    {
        switch (animationType)
        {
            case AnimationType.Bound:
                PlayScaleSmallAnimation();
                break;

            case AnimationType.Scale:
                PlayScaleSmallAnimation();
                break;

            case AnimationType.Story:
                PlayStoryButtonAnimation();
                break;

            case AnimationType.None:
                break;

            default:
                PlayScaleSmallAnimation();
                break;
        }
    }

    private void PlayReleaseAnimation()
    {
        switch (animationType)
        {
            case AnimationType.Bound:
                StartCoroutine(PlayBoundAnimation());
                break;

            case AnimationType.Scale:
                PlayScaleMiddleAnimation();
                break;

            case AnimationType.Story:
                PlayStoryButtonResetAnimation();
                break;

            case AnimationType.None:
                break;

            default:
                PlayScaleMiddleAnimation();
                break;
        }
    }

    private void PlayScaleSmallAnimation()
    {
        TweenScale tween = TweenScale.Begin(tweenTarget.gameObject, duration,
                                            Vector3.Scale(mScale, small));
        tween.method = UITweener.Method.EaseInOut;
    }

    private IEnumerator PlayBoundAnimation()
    {
        TweenScale tween = TweenScale.Begin(tweenTarget.gameObject, duration,
                                            Vector3.Scale(mScale, big));
        tween.method = UITweener.Method.EaseInOut;

        // Starts shrinking back to the original size 0.1 s into the 0.2 s grow tween, so the
        // button overshoots briefly on release.
        yield return new WaitForSeconds(0.1f);

        tween = TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, middle));
        tween.method = UITweener.Method.EaseInOut;
    }

    private void PlayScaleMiddleAnimation()
    {
        TweenScale tween = TweenScale.Begin(tweenTarget.gameObject, duration,
                                            Vector3.Scale(mScale, middle));
        tween.method = UITweener.Method.EaseInOut;
    }

    private void PlayStoryButtonAnimation()
    {
       var rotationTween =  TweenRotation.Begin(tweenTarget.gameObject, duration, Quaternion.AngleAxis( 45.0f , Vector3.forward));
        rotationTween.method = UITweener.Method.EaseInOut;

        var positionTween = TweenPosition.Begin(tweenTarget.gameObject, duration,
                                            Vector3.Scale(mScale,story_position_press));
      positionTween.method = UITweener.Method.EaseInOut;

        var scaleTween = TweenScale.Begin(tweenTarget.gameObject, duration,
                                           Vector3.Scale( mScale , story_scale_press ) );
        scaleTween.method = UITweener.Method.EaseInOut;
    }

    private void PlayStoryButtonResetAnimation()
    {
        var rotationTween =  TweenRotation.Begin(tweenTarget.gameObject, duration, Quaternion.AngleAxis( 0.0f , Vector3.forward));
        rotationTween.method = UITweener.Method.EaseInOut;
        
        var positionTween = TweenPosition.Begin(tweenTarget.gameObject, duration,
                                            Vector3.Scale(mScale,story_position));
        positionTween.method = UITweener.Method.EaseInOut;

        var scaleTween = TweenScale.Begin(tweenTarget.gameObject, duration,Vector3.Scale( mScale , middle ) );
        scaleTween.method = UITweener.Method.EaseInOut;
    }

    private void ResetScale()
    {
        // Before Start, mScale is unset, so there is nothing to restore.
        if (mStarted && tweenTarget != null)
        {
            TweenScale tween = tweenTarget.GetComponent<TweenScale>() as TweenScale;
            if (tween != null)
            {
                // Snaps the target to its original scale and stops any running tween, so a button
                // disabled mid-press does not reappear shrunk.
                tween.value = mScale;
                tween.enabled = false;
            }
        }
    }

    public void SetPlayButtonSE(SoundType type)
    {
        soundType = type;
    }

    private void PlayButtonSE()
    {
        // A clip set in the inspector overrides soundType. Without a clip, each named type plays
        // its file and returns at once.
        if (audioClip == null)
        {
            switch (soundType)
            {
                case SoundType.Positive:
                    VCSoundUtility.Play("se_01.mp3", VCSoundUtility.SoundType.SE);
                    return;
                case (SoundType.Negative):
                    VCSoundUtility.Play("se_02.mp3", VCSoundUtility.SoundType.SE);
                    return;
                case SoundType.Other1:
                    VCSoundUtility.Play("se_03.mp3", VCSoundUtility.SoundType.SE);
                    return;
                case SoundType.Other2:
                    VCSoundUtility.Play("se_04.mp3", VCSoundUtility.SoundType.SE);
                    return;
                case SoundType.Other3:
                    VCSoundUtility.Play("shine.mp3", VCSoundUtility.SoundType.SE);
                    return;
                case SoundType.None:
                default:
                    audioClip = null;
                    break;
            }
        }

        if( audioClip != null )
        {
            // The SE channel volume is scaled by this button's volume only for this one playback,
            // then set back to the configured value.
            float seVolume = LANNEZO.Core.VFSettingManager.Config.SeVolume;
            VCSoundUtility.SetVolume(VCSoundUtility.SoundType.SE, seVolume * volume);
            VCSoundUtility.Play(audioClip, VCSoundUtility.SoundType.SE);
            VCSoundUtility.SetVolume(VCSoundUtility.SoundType.SE, seVolume);
        }
    }

    /// <summary>
    /// Holds one shared lock for ButtonInhibitTime. The heldLockCount check skips Unlock when
    /// OnDisable has already released this lock.
    /// </summary>
    IEnumerator LockDisplay()
    {
        Lock();
        heldLockCount += 1;
        yield return new WaitForSeconds(ButtonInhibitTime);
        if (heldLockCount > 0)
        {
            heldLockCount -= 1;
            Unlock();
        }
    }

    void Lock()
    {
        if( uiCamera == null )
        {
            return;
        }
        LockCount += 1;
        // Only the first lock saves and clears the mask. Later locks only add to the count.
        if (defaultLayerMask == null)
        {
            defaultLayerMask = uiCamera.eventReceiverMask;
            uiCamera.eventReceiverMask = 0;
        }
    }

    void Unlock()
    {
        if( uiCamera == null )
        {
            // Without a camera the count is reset and no mask is touched.
            LockCount = 0;
            return;
        }
        LockCount -= 1;
        if (LockCount <= 0)
        {
            if (defaultLayerMask != null)
            {
                uiCamera.eventReceiverMask = defaultLayerMask.Value;
                defaultLayerMask = null;
                LockCount = 0;
            }
        }
    }


}
