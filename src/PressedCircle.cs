/*
 * Shows a press image while the pointer is held on this object and hides it on release. Awake adds
 * an EventTrigger whose PointerDown and PointerUp entries call Display and Disappear, which hand
 * off to the ButtonPress component on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PressedCircle : MonoBehaviour
{

    public EventTrigger trigger;

    private void Awake()
    {

        trigger = gameObject.AddComponent<EventTrigger>();
        var enter = new EventTrigger.Entry();
        enter.eventID = EventTriggerType.PointerDown;
        enter.callback.AddListener((data) => { Display(); });
        trigger.triggers.Add(enter);
        var exit = new EventTrigger.Entry();
        exit.eventID = EventTriggerType.PointerUp;
        exit.callback.AddListener((data) => { Disappear(); });
        trigger.triggers.Add(exit);

        // Turns off the Button's own visual transition so that only the ButtonPress image shows
        // the press.
        gameObject.GetComponent<Button>().transition = Selectable.Transition.None;



    }



    public void Display()
    {

        gameObject.GetComponent<ButtonPress>().ShowImagePress();

    }
    public void Disappear()
    {

        gameObject.GetComponent<ButtonPress>().HideImagePress();
    }

}
