/*
 * Hides its GameObject as soon as Start runs; Enable and Disable toggle it afterwards.
 */
using UnityEngine;

public class ControlButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Disable();
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }
    
    public void Enable()
    {
        this.gameObject.SetActive(true);
    }
}
