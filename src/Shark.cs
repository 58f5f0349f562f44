using UnityEngine;

public class Shark : MonoBehaviour
{
    public static Shark instance;
    public GameObject mouth;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called every frame once the stickman is caught: his body stays at the mouth.
    /// </summary>
    public void Ngam()
    {
        StickmanBehavior.instance.body2.transform.position = mouth.transform.position;
    }
}
