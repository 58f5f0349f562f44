/*
 * Converts holds on an on-screen right button, or on the D key, into BTRightEnter and BtRightExit
 * events posted through the DevLib observer. The hideButton image is shown while the button is
 * held. The key and pointer paths act independently of each other.
 */
using DevLib.Observer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventRight : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Image hideButton;
    private Button BTRight;
    public static EventRight instance;
    public void Awake()
    {
        // Set in Awake so the reference exists before any Start runs.
        instance = this;
    }
    void Start()
    {
        hideButton.gameObject.SetActive(false);
    }

    void Update()
    {
        // Key down and key up are checked separately each frame, so every press posts exactly one
        // Enter and every release exactly one Exit.
        if (Input.GetKeyDown(KeyCode.D))
        {
            this.PostEvent(EventID.BTRightEnter, gameObject);
            hideButton.gameObject.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            this.PostEvent(EventID.BtRightExit, gameObject);
            hideButton.gameObject.SetActive(false);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.PostEvent(EventID.BTRightEnter, gameObject);
        hideButton.gameObject.SetActive(true);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        this.PostEvent(EventID.BtRightExit, gameObject);
        hideButton.gameObject.SetActive(false);
    }

}
