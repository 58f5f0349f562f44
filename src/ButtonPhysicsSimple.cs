/*
 * Turns a held UI button into a horizontal input that ramps from 0 toward direction over about
 * duration seconds. The value is written to ProInput.pHorizontal each frame and reset to 0 on
 * release. While pressed, the pressed image replaces the normal one at 85% scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonPhysicsSimple : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    [SerializeField]
    private int direction = 1;
    [SerializeField]
    private float duration = 1.0f;
    bool press;

    private float localValue;
    private float valuePerDelta;

    public Image hideButton;
    public Image showButton;

    private Vector3 restScale;

    // Start is called before the first frame update
    public void Start()
    {
        // Overrides the serialized duration for every instance.
        duration = 0.65f;
        hideButton.gameObject.SetActive(false);
        restScale = hideButton.transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        press = true;
        hideButton.gameObject.SetActive(true);
        localValue = 0.0f;
        // The step comes only from the press frame's delta. At 60 fps it is 0.0167 / 0.65 ≈ 0.026
        // per frame, so a direction of 1 is reached after about 39 frames.
        valuePerDelta = Time.unscaledDeltaTime / duration;
        hideButton.transform.localScale = new Vector3(restScale.x * 0.85f, restScale.y * 0.85f, restScale.z);
        showButton.gameObject.SetActive(false);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        localValue = 0;
        ProInput.pHorizontal = localValue;
        press = false;
        hideButton.gameObject.SetActive(false);
        hideButton.transform.localScale = restScale;
        showButton.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (press)
        {
            localValue += direction * valuePerDelta;

            if (direction > 0)
            {
                localValue = Mathf.Clamp(localValue, 0.0f, direction);
            }
            else
            {
                localValue = Mathf.Clamp(localValue, direction, 0.0f);
            }

            ProInput.pHorizontal = localValue;
        }
    }
}
