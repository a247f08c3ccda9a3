/*
 * Turns mouse clicks or touches into button presses for GUIManager. A press on a collider tagged
 * Button enlarges it slightly and remembers it; a release, or moving off every collider on the
 * mask while held, shrinks it back and sends its GameObject name to GUIManager.ButtonPressed.
 * useTouch chooses touches over the mouse.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    /// <summary>
    /// -1 selects every layer.
    /// </summary>
    public LayerMask mask = -1;
    public GUIManager guiManager;

    RaycastHit2D hit;
    public bool useTouch = false;
    Vector3 inputPos;
    Vector3 tempScale;
    /// <summary>
    /// The one button currently held down; null when none is.
    /// </summary>
    Transform button;

    void Update()
    {
        if (useTouch)
        {
            GetTouches();
        }

        else
        {
            GetClicks();
        }
    }

    void GetClicks()
    {
        inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        inputPos.z = 0f;

        // A zero direction with a short distance makes the raycast a point test under the cursor.
        hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), .1f, mask);

        if (Input.GetMouseButtonDown(0))
        {
            if (hit.collider != null)
            {
                if (!GUIManager.disableTouch)
                {
                    ButtonPressed(hit.transform);
                }
            }
        }

        else if (Input.GetMouseButton(0))
        {
            if (hit.collider == null)
            {
                if (button)
                {
                    ButtonReleased();
                }
            }
        }

        else if (Input.GetMouseButtonUp(0))
        {
            if (button)
            {
                ButtonReleased();
            }
        }
    }

    void GetTouches()
    {
        // All touches share the single remembered button, so any touch can release it.
        foreach (Touch fingie in Input.touches)
        {
            inputPos = Camera.main.ScreenToWorldPoint(fingie.position);
            inputPos.z = 0f;

            if (fingie.phase == TouchPhase.Began && fingie.phase != TouchPhase.Canceled)
            {
                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), .1f, mask);
                if (hit.collider != null)
                {
                    if (!GUIManager.disableTouch)
                    {
                        ButtonPressed(hit.transform);
                    }
                }
            }

            else if (fingie.phase == TouchPhase.Moved)
            {

                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), .1f, mask);
                if (hit.collider == null)
                {
                    if (button)
                    {
                        ButtonReleased();
                    }
                }
            }

            else if (fingie.phase == TouchPhase.Ended || fingie.phase == TouchPhase.Canceled)
            {
                if (button)
                {
                    ButtonReleased();
                }
            }
        }
    }

    /// <summary>
    /// Only objects tagged Button respond; ButtonReleased undoes the 0.015 growth on x and y
    /// exactly.
    /// </summary>
    void ButtonPressed(Transform b)
    {
        if (b.tag != "Button")
            return;

        button = b.transform;
        tempScale = button.localScale;

        tempScale.x += .015f;
        tempScale.y += .015f;
        button.localScale = tempScale;
    }

    /// <summary>
    /// Needs button to be set; every caller checks it first, and it is cleared after the action is
    /// sent.
    /// </summary>
    void ButtonReleased()
    {
        tempScale = button.localScale;

        tempScale.x -= .015f;
        tempScale.y -= .015f;
        button.localScale = tempScale;

        guiManager.ButtonPressed(button.gameObject.name);
        button = null;
    }
}
