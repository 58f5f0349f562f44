/*
 * Converts holds on the swing button, the Space key or the Jump input into BtSwingEnter and
 * BtSwingExit events posted through the DevLib observer. While held, it shows the hideButton image
 * and shrinks the button to 90% of its resting width and height as press feedback.
 */
using DevLib.Observer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSwing : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static EventSwing instance;

    public Image hideButton;
    private Button BTSwing;
    Vector3 restScale;
    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        hideButton.gameObject.SetActive(false);
        // Captured once in Start; each release restores this exact scale, so the 90% shrink never
        // builds up over repeated presses.
        restScale = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Space and the Jump input are combined in one condition, so pressing either posts one
        // Enter per frame in which a press begins.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Jump"))
        {
            this.PostEvent(EventID.BtSwingEnter, gameObject);
            hideButton.gameObject.SetActive(true);
            // Only x and y shrink. Example: a resting scale of (1, 1, 1) becomes (0.9, 0.9, 1).
            gameObject.transform.localScale = new Vector3(restScale.x * 0.9f, restScale.y * 0.9f, restScale.z);
        }
        if (Input.GetKeyUp(KeyCode.Space) || Input.GetButtonUp("Jump"))
        {
            this.PostEvent(EventID.BtSwingExit, gameObject);
            hideButton.gameObject.SetActive(false);
            gameObject.transform.localScale = restScale;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.PostEvent(EventID.BtSwingEnter, gameObject);
        hideButton.gameObject.SetActive(true);
        gameObject.transform.localScale = new Vector3(restScale.x * 0.9f, restScale.y * 0.9f, restScale.z);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        this.PostEvent(EventID.BtSwingExit, gameObject);
        hideButton.gameObject.SetActive(false);
        gameObject.transform.localScale = restScale;
    }
}
