/*
 * Turns a UI element that carries an Image or RawImage into a pressable button. It hit-tests
 * touches or the mouse against a rectangle that is measured once in Start and centred on the
 * element each frame. Each Update first runs the subclass OnUpdate hook, then gathers into
 * isRecting whether the pointer is holding this button. A small state machine then selects, holds
 * or releases the button, shrinking it with iTween and swapping tint and textures. Subclasses
 * react through the virtual On* hooks. The static isSomeoneSelected ties all instances together,
 * so a press that began on one button can carry onto another.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using VacuumShaders.CurvedWorld;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class ButtonListener : MonoBehaviour
{
    public Texture heldTexture;
    /// <summary>
    /// Tint applied while the button is held. A colour with zero alpha, which is what an unset
    /// Color field holds, turns off the held tint and most of its restores.
    /// </summary>
    public Color heldColor;

    /// <summary>
    /// Size and position captured once in Start. The hit rectangle keeps this size even while the
    /// hold tween scales the button down to 0.8.
    /// </summary>
    float ActualHeight, ActualWidth, ActualX, ActualY;

    /// <summary>
    /// Colour restored after a hold. If both an Image and a RawImage exist, the RawImage colour
    /// wins because Start reads it second.
    /// </summary>
    protected Color normalColor;
    protected UnityEngine.UI.Image imageComponent;
	/// <summary>
	/// When false, Update skips all input handling. OnUpdate still runs before that check each
	/// frame, so a subclass can set it back to true.
	/// </summary>
	protected bool isEnabled;

    /// <summary>
    /// Per-state textures for the RawImage. Start fills them only when a RawImage exists, so the
    /// texture writes in Update check the texture rather than the component.
    /// </summary>
    protected Texture buttonEnter, buttonDown, buttonHold, buttonClicked, buttonUp, buttonExit;

    float ConstantPercentage = 5.5f;

    /// <summary>
    /// Button position when the current selection began. Update compares against it to drop a press
    /// if the button moves.
    /// </summary>
    Vector3 PositionBackUp;

    /// <summary>
    /// Local scale at Start. It is the rest size that every tween returns to, and the hold tween
    /// multiplies it by 0.8.
    /// </summary>
    Vector3 ActualScale;

    protected RectTransform rectTransform;
    /// <summary>
    /// When false, no iTween scaling happens on press, release or exit; colours, textures and hooks
    /// still work.
    /// </summary>
    public bool scaleOnHold = true;

    protected UnityEngine.UI.RawImage rawImageComponent;

    void Awake()
    {
        OnAwake();
    }


	// Use this for initialization
	void Start()
	{
		rawImageComponent = transform.GetComponent<UnityEngine.UI.RawImage>();
		imageComponent = transform.GetComponent<UnityEngine.UI.Image>();

		isEnabled = true;

		if (imageComponent != null)
        {
			normalColor = imageComponent.color;
        }

        if (rawImageComponent != null)
        {
            normalColor = rawImageComponent.color;
        }

        // Up, clicked and exit states all restore the starting texture, so the button returns to
        // its normal look after any release.
        if (rawImageComponent != null && rawImageComponent.texture != null)
        {
            buttonUp = rawImageComponent.texture;
            buttonClicked = buttonUp;
            buttonExit = buttonUp;
        }


        // The one held texture serves enter, down and hold on the RawImage; without either the
        // texture does not change while pressed.
        if (heldTexture != null && rawImageComponent != null)
        {
            buttonEnter = heldTexture;
            buttonDown = heldTexture;
            buttonHold = heldTexture;
        }


        heldStatus = 0;
        // Each instance's Start also clears the static flags, so a button starting up wipes a
        // press that another button had registered.
        globalHeldStatus = 0;

        isSelected = 0;
        isSomeoneSelected = 0;
        mouseStatus = 0;

        

        // The cast throws if the object has a plain Transform, so this component needs a
        // RectTransform.
        rectTransform = (RectTransform)this.transform;

        ActualScale = rectTransform.localScale;

        // sizeDelta times lossyScale gives the size in the same world units as position; for
        // example, 200x100 at lossyScale 1.5 gives 300x150.
        ActualWidth = rectTransform.sizeDelta.x * rectTransform.lossyScale.x;
        ActualHeight = rectTransform.sizeDelta.y * rectTransform.lossyScale.y;

        ActualX = rectTransform.position.x;
        ActualY = rectTransform.position.y;

		// OnStart runs last, so subclasses see the components, textures and sizes already set up
		// and can overwrite them.
		OnStart();

    }
    int heldStatus;
    static int globalHeldStatus;
    /// <summary>
    /// Per-frame result of the input pass: 1 when the pointer currently keeps this button pressed.
    /// It is reset at the start of every Update.
    /// </summary>
    int isRecting;

    /// <summary>
    /// 1 while the button is in its held state; this flag drives the hold hook, the tint and the
    /// shrink.
    /// </summary>
    protected int isSelected;
    /// <summary>
    /// Set together with isSelected but cleared only on a release, so OnButtonUp still fires after
    /// the pointer has slid off or the hold was dropped.
    /// </summary>
    int wasSelected;
    /// <summary>
    /// Per instance, and set by any Fire1 press anywhere on screen, not only over this button.
    /// </summary>
    int mouseStatus;
    /// <summary>
    /// Static and shared by all buttons. It is set when a press begins inside any button and
    /// cleared when no touches remain or Fire1 is released, so moving or still touches and mouse
    /// drags count only after a press began on some button.
    /// </summary>
    static int isSomeoneSelected;

    // Update is called once per frame
    void Update()
    {
        // Runs before the enabled check, so a subclass can toggle isEnabled even while the button
        // is disabled.
        OnUpdate();

        // A local x scale of zero counts as hidden and blocks input.
        if (!isEnabled || transform.localScale.x == 0)
            return;

        // Hit rectangle centred on the current position, using the size from Start. For example,
        // 300x150 at (400,300) spans x 250 to 550 and y 225 to 375. Comparing it with touch and
        // mouse positions assumes world units equal screen pixels.
        Rect rectCheck = new Rect(rectTransform.position.x-(ActualWidth/2f), rectTransform.position.y - (ActualHeight / 2f),  ActualWidth, ActualHeight);

        Vector2 mouseVector = new Vector2(0, 0);


        isRecting = 0;

        switch (Application.platform)
        {
            // Every touch in the frame is tested, so any finger can press, hold or release this
            // button.
            case RuntimePlatform.IPhonePlayer:
                {
                    int i = Input.touchCount;
                    if (i > 0)
                    {
                        for (int j = 0 ; j < Input.touchCount; j++)
                        {
                            Touch touch = Input.GetTouch(j);
                            mouseVector = touch.position;

                            // A touch that begins inside presses this button and marks a press as
                            // started for all buttons.
                            if (touch.phase == TouchPhase.Began && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)))
                            {
                                isRecting = 1;
                                isSomeoneSelected = 1;
                                OnButtonDown();
                                if (buttonDown != null)
                                {
                                    rawImageComponent.texture = buttonDown;
                                }
                            }


                            // A still finger inside keeps the hold only while some press is
                            // active.
                            if (touch.phase == TouchPhase.Stationary
                                && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSomeoneSelected == 1)
                            {
                                isRecting = 1;
                            }


                            // Sliding into the rectangle selects the button again, and
                            // OnButtonEnter fires on every frame the finger moves inside.
                            if (touch.phase == TouchPhase.Moved && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSomeoneSelected == 1)
                            {
                                isRecting = 1;
                                OnButtonEnter();
                                if (buttonEnter != null)
                                {
                                    rawImageComponent.texture = buttonEnter;
                                }
                            }

                            // Any ending touch, even one elsewhere on screen, fires OnButtonUp
                            // once if this button had been selected.
                            if (touch.phase == TouchPhase.Ended)
                            {
                                if (wasSelected == 1)
                                {
                                    OnButtonUp();
                                    wasSelected = 0;
                                    if (buttonUp != null)
                                    {
                                        rawImageComponent.texture = buttonUp;
                                    }
                                }

                                // A click needs the ending touch inside and the button still held.
                                // If it is released outside, isSelected stays 1 and the exit path
                                // below runs instead.
                                if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)
                                {
                                    isSelected = 0;

                                    if (scaleOnHold)
                                    {
                                        // Stopping running tweens first keeps the shrink and
                                        // restore tweens from overlapping.
                                        iTween.Stop(this.gameObject);
                                        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    // The hook runs before colour and texture are restored, so a
                                    // texture a subclass sets here can be overwritten by
                                    // buttonClicked below.
                                    OnButtonClicked();
                                    if (imageComponent != null)
                                        imageComponent.color = normalColor;

                                    // The RawImage colour is restored only when a held tint was
                                    // applied.
                                    if (rawImageComponent != null && heldColor.a != 0)
                                        rawImageComponent.color = normalColor;

                                    if (buttonClicked != null)
                                    {
                                        rawImageComponent.texture = buttonClicked;
                                    }
                                }
                            }
                            // A cancelled touch is handled exactly like an ended one, including
                            // OnButtonClicked.
                            if (touch.phase == TouchPhase.Canceled)
                            {
                                if (wasSelected == 1)
                                {
                                    OnButtonUp();
                                    wasSelected = 0;
                                    if (buttonUp != null)
                                    {
                                        rawImageComponent.texture = buttonUp;
                                    }
                                }

                                if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)
                                {
                                    isSelected = 0;

                                    if (scaleOnHold)
                                    {
                                        iTween.Stop(this.gameObject);
                                        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    OnButtonClicked();
                                    if (imageComponent != null)
                                        imageComponent.color = normalColor;

                                    if (rawImageComponent != null && heldColor.a != 0)
                                        rawImageComponent.color = normalColor;

                                    if (buttonClicked != null)
                                    {
                                        rawImageComponent.texture = buttonClicked;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no touches left, no press is active for any button.
                        isSomeoneSelected = 0;
                    }
                }
                break;

            // Same handling as the iPhone case.
            case RuntimePlatform.Android:
                {
                    int i = Input.touchCount;
                    if (i > 0)
                    {
                        for (int j = 0 ; j < Input.touchCount; j++)
                        {
                            Touch touch = Input.GetTouch(j);
                            mouseVector = touch.position;

                            if (touch.phase == TouchPhase.Began && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)))
                            {
                                isRecting = 1;
                                isSomeoneSelected = 1;
                                OnButtonDown();
                                if (buttonDown != null)
                                {
                                    rawImageComponent.texture = buttonDown;
                                }
                            }


                            if (touch.phase == TouchPhase.Stationary
                                && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSomeoneSelected == 1)
                            {
                                isRecting = 1;
                            }


                            if (touch.phase == TouchPhase.Moved && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSomeoneSelected == 1)
                            {
                                isRecting = 1;
                                OnButtonEnter();
                                if (buttonEnter != null)
                                {
                                    rawImageComponent.texture = buttonEnter;
                                }
                            }

                            if (touch.phase == TouchPhase.Ended)
                            {
                                if (wasSelected == 1)
                                {
                                    OnButtonUp();
                                    wasSelected = 0;
                                    if (buttonUp != null)
                                    {
                                        rawImageComponent.texture = buttonUp;
                                    }
                                }

                                if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)
                                {
                                    isSelected = 0;

                                    if (scaleOnHold)
                                    {
                                        iTween.Stop(this.gameObject);
                                        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    OnButtonClicked();
                                    if (imageComponent != null)
                                        imageComponent.color = normalColor;

                                    if (rawImageComponent != null && heldColor.a != 0)
                                        rawImageComponent.color = normalColor;

                                    if (buttonClicked != null)
                                    {
                                        rawImageComponent.texture = buttonClicked;
                                    }
                                }
                            }
                            if (touch.phase == TouchPhase.Canceled)
                            {
                                if (wasSelected == 1)
                                {
                                    OnButtonUp();
                                    wasSelected = 0;
                                    if (buttonUp != null)
                                    {
                                        rawImageComponent.texture = buttonUp;
                                    }
                                }

                                if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)
                                {
                                    isSelected = 0;

                                    if (scaleOnHold)
                                    {
                                        iTween.Stop(this.gameObject);
                                        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    OnButtonClicked();
                                    if (imageComponent != null)
                                        imageComponent.color = normalColor;

                                    if (rawImageComponent != null && heldColor.a != 0)
                                        rawImageComponent.color = normalColor;

                                    if (buttonClicked != null)
                                    {
                                        rawImageComponent.texture = buttonClicked;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        isSomeoneSelected = 0;
                    }
                }
                break;

            // Same handling as the iPhone case.
            case RuntimePlatform.WP8Player:
                {
                    int i = Input.touchCount;
                    if (i > 0)
                    {
                        for (int j = 0;j < Input.touchCount; j++)
                        {
                            Touch touch = Input.GetTouch(j);
                            mouseVector = touch.position;

                            if (touch.phase == TouchPhase.Began && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)))
                            {
                                isRecting = 1;
                                isSomeoneSelected = 1;
                                OnButtonDown();
                                if (buttonDown != null)
                                {
                                    rawImageComponent.texture = buttonDown;
                                }
                            }


                            if (touch.phase == TouchPhase.Stationary
                                && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSomeoneSelected == 1)
                            {
                                isRecting = 1;
                            }


                            if (touch.phase == TouchPhase.Moved && rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSomeoneSelected == 1)
                            {
                                isRecting = 1;
                                OnButtonEnter();
                                if (buttonEnter != null)
                                {
                                    rawImageComponent.texture = buttonEnter;
                                }
                            }

                            if (touch.phase == TouchPhase.Ended)
                            {
                                if (wasSelected == 1)
                                {
                                    OnButtonUp();
                                    wasSelected = 0;
                                    if (buttonUp != null)
                                    {
                                        rawImageComponent.texture = buttonUp;
                                    }
                                }

                                if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)
                                {
                                    isSelected = 0;

                                    if (scaleOnHold)
                                    {
                                        iTween.Stop(this.gameObject);
                                        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    OnButtonClicked();
                                    if (imageComponent != null)
                                        imageComponent.color = normalColor;

                                    if (rawImageComponent != null && heldColor.a != 0)
                                        rawImageComponent.color = normalColor;

                                    if (buttonClicked != null)
                                    {
                                        rawImageComponent.texture = buttonClicked;
                                    }
                                }
                            }
                            if (touch.phase == TouchPhase.Canceled)
                            {
                                if (wasSelected == 1)
                                {
                                    OnButtonUp();
                                    wasSelected = 0;
                                    if (buttonUp != null)
                                    {
                                        rawImageComponent.texture = buttonUp;
                                    }
                                }

                                if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)
                                {
                                    isSelected = 0;

                                    if (scaleOnHold)
                                    {
                                        iTween.Stop(this.gameObject);
                                        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                                    }
                                    OnButtonClicked();
                                    if (imageComponent != null)
                                        imageComponent.color = normalColor;

                                    if (rawImageComponent != null && heldColor.a != 0)
                                        rawImageComponent.color = normalColor;

                                    if (buttonClicked != null)
                                    {
                                        rawImageComponent.texture = buttonClicked;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        isSomeoneSelected = 0;
                    }
                }
                break;

            default:
                // Every other platform uses Fire1 as the touch and the mouse position as its
                // point.
                mouseVector = Input.mousePosition;
                // A held button stays held from frame to frame; the drag check below clears it
                // when the pointer leaves.
                if (isSelected == 1)
                {
                    isRecting = 1;
                }
                if (Input.GetButtonDown("Fire1"))
                {
                    // Recorded on every instance regardless of position, so a drag started on
                    // another button can still enter this one.
                    mouseStatus = 1;
                    if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)))
                    {
                        isRecting = 1;
                        isSomeoneSelected = 1;
                        OnButtonDown();
                        if (buttonDown != null)
                        {
                            rawImageComponent.texture = buttonDown;
                        }
                    }
                }


                if (Input.GetButtonUp("Fire1"))
                {
                    mouseStatus = 0;
                    // On a release anywhere, OnButtonUp fires if this button was selected during
                    // the press.
                    if (wasSelected == 1)
                    {
                        OnButtonUp();
                        wasSelected = 0;
                        if (buttonUp != null)
                        {
                            rawImageComponent.texture = buttonUp;
                        }
                    }

                    // A release inside while held is a click. If the pointer had left, the exit
                    // path already ran at that moment.
                    if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isSelected == 1)

                    {
                        isSelected = 0;
                        isRecting = 0;


                        if (scaleOnHold)
                        {
                            iTween.Stop(this.gameObject);
                            iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                        }
                        OnButtonClicked();
                        if (imageComponent != null)
                            imageComponent.color = normalColor;

                        if (rawImageComponent != null && heldColor.a != 0)
                            rawImageComponent.color = normalColor;

                        if (buttonClicked != null)
                        {
                            rawImageComponent.texture = buttonClicked;
                        }
                    }
                    // Clearing the shared flag ends the press for all buttons.
                    isSomeoneSelected = 0;
                }



                // While Fire1 is down after a press began on some button, entering the rectangle
                // fires OnButtonEnter once per entry and leaving it drops the hold.
                if (mouseStatus == 1 && isSomeoneSelected == 1)
                {
                    if (rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isRecting == 0)
                    {
                        isRecting = 1;
                        OnButtonEnter();
                        if (buttonEnter != null)
                        {
                            rawImageComponent.texture = buttonEnter;
                        }
                    }

                    if (!rectCheck.Contains(new Vector2(mouseVector.x, mouseVector.y)) && isRecting == 1)
                    {
                        isRecting = 0;
                    }

                }

                break;
        }

        // If the button moved more than 2 units since the press began, the hold is dropped.
        // PositionBackUp refreshes only on a new selection and wasSelected clears only on release,
        // so the hold stays dropped until release and no click fires.
        if (wasSelected == 1 && Vector3.Distance(PositionBackUp, rectTransform.position) > 2)
        {
            isRecting = 0;
        }

        




        // Entering the held state stores the start position and shrinks the button; for example,
        // scale 1 tweens to 0.8 over 0.7 s.
        if (isRecting == 1)
        {
            if (isSelected == 0)
            {
                isSelected = 1;
                wasSelected = 1;
                PositionBackUp = rectTransform.position;

                if (scaleOnHold)
                {
                    iTween.Stop(this.gameObject);
                    iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale * 0.8f, "time", 0.7f, "easetype", iTween.EaseType.easeOutElastic));
                }
            }
        }
        else
        if (isSelected == 1)
        {
            // Losing the hold without a click restores scale, colour and exit texture, then fires
            // OnButtonExit.
            isSelected = 0;

            if (scaleOnHold)
            {
                iTween.Stop(this.gameObject);
                iTween.ScaleTo(this.gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
            }
            OnButtonExit();
            if (imageComponent != null && heldColor.a != 0)
                imageComponent.color = normalColor;
            if (rawImageComponent != null && heldColor.a != 0)
            {
                rawImageComponent.color = normalColor;
            }

            if (buttonExit != null)
            {
                rawImageComponent.texture = buttonExit;
            }
        }




        // Every held frame fires OnButtonHold and reapplies the hold texture and tint. On a press
        // frame this overwrites the down texture set earlier in the same Update.
        if (isSelected == 1)
        {
            OnButtonHold();
            if (buttonHold != null)
            {
                rawImageComponent.texture = buttonHold;
            }
            if (imageComponent != null && heldColor.a != 0)
                imageComponent.color = heldColor;
            if (rawImageComponent != null && heldColor.a != 0)
            {
                rawImageComponent.color = heldColor;
            }
        }

    }

    /********* ALL NECESSARY CUSTOMIZABLE FUNCTIONS ****************/
    public virtual void OnAwake()
    {
    }

    /// <summary>
    /// Hook for subclasses, empty here; it runs at the end of Start.
    /// </summary>
    public virtual void OnStart()
    {
    }

    /// <summary>
    /// Hook, empty here, that runs at the top of each Update, even while the button is disabled.
    /// </summary>
    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Fires on each frame a touch moves inside, or once each time the mouse re-enters during a
    /// press.
    /// </summary>
    public virtual void OnButtonEnter()
    {
    }

    /// <summary>
    /// Fires when a press begins inside the rectangle.
    /// </summary>
    public virtual void OnButtonDown()
    {
    }

    /// <summary>
    /// Fires on every frame while the button is held.
    /// </summary>
    public virtual void OnButtonHold()
    {
    }

    /// <summary>
    /// Fires when a press ends inside the rectangle while the button is still held.
    /// </summary>
    public virtual void OnButtonClicked()
    {
    }

    /// <summary>
    /// Fires on release if this button was selected at any point of the press, wherever the pointer
    /// is.
    /// </summary>
    public virtual void OnButtonUp()
    {
    }

    /// <summary>
    /// Fires when the hold ends without a click: the pointer left, it was released outside, or the
    /// button moved.
    /// </summary>
    public virtual void OnButtonExit()
    {
    }
}
