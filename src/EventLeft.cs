/*
 * Converts holds on an on-screen left button, or on the A key, into BTLeftEnter and BtLeftExit
 * events posted through the DevLib observer. The hideButton image is shown only while the button
 * is held. The keyboard and pointer paths post independently, so holding A while touching the
 * button posts Enter twice.
 */
using DevLib.Observer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventLeft : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public static EventLeft instance;

    public Image hideButton;
    private Button BTLeft;
    public void Awake()
    {
        // Set in Awake so other scripts can reach it from their Start.
        instance = this;
    }

    void Start()
    {
        // The overlay starts hidden and appears only between a press and its release.
        hideButton.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            this.PostEvent(EventID.BTLeftEnter, gameObject);
            hideButton.gameObject.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            this.PostEvent(EventID.BtLeftExit, gameObject);
            hideButton.gameObject.SetActive(false);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.PostEvent(EventID.BTLeftEnter, gameObject);
        hideButton.gameObject.SetActive(true);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        this.PostEvent(EventID.BtLeftExit, gameObject);
        hideButton.gameObject.SetActive(false);
    }
}
