/*
 * Turns 2D trigger exits into Inspector events by the other collider's tag: leaving a collider
 * tagged Visible invokes OnTriggerExitVisible, and leaving one tagged Invisible invokes
 * OnTriggerExitInvisible.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScrollerTriggerListener : MonoBehaviour {
    public UnityEvent OnTriggerExitVisible;
    public UnityEvent OnTriggerExitInvisible;

    public ScrollerTriggerListener()
    {
    }

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Exits from colliders with any other tag are ignored.
        if (other.tag == "Visible")
        {
            OnTriggerExitVisible.Invoke();
        }
        if (other.tag == "Invisible")
        {
            OnTriggerExitInvisible.Invoke();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {

    }
}
