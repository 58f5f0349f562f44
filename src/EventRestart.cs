/*
 * Posts BtRestartEnter when the on-screen restart button is pressed and BtRestartExit when it is
 * released, through the DevLib observer. The hideButton image is shown while it is held. There is
 * no keyboard path.
 */
using DevLib.Observer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventRestart : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static EventRestart instance;

    public Image hideButton;
    private Button BTRestart;
    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Hidden at start; only the pointer handlers below toggle it.
        hideButton.gameObject.SetActive(false);
    }

    void Update()
    {


    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.PostEvent(EventID.BtRestartEnter, gameObject);
        hideButton.gameObject.SetActive(true);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        this.PostEvent(EventID.BtRestartExit, gameObject);
        hideButton.gameObject.SetActive(false);
    }
}
