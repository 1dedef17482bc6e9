/*
 * Steps a Scrollbar through five positions on a timer and opens a different store page for the
 * current position. Start schedules ChangeValue, which reschedules itself, and CallFunction reads
 * the value the timer last set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scolling : MonoBehaviour
{
    private Scrollbar bar;
    // Start is called before the first frame update
    private static float currentValue = 0;
    
    void Start()
    {
        // Invoke delays run on scaled time, so a timeScale of zero would stall the cycle.
        Time.timeScale = 1;
        bar = GetComponent<Scrollbar>();
        Invoke("ChangeValue", 5f);
    }
    void ChangeValue()
    {
        // The value runs 0, 0.25, 0.5, 0.75, 1, then wraps back to 0.
        if (bar.value == 1)
        {
            bar.value = 0;
        }
        else
        {
            bar.value += 0.25f;
        }
        Invoke("ChangeValue", 5f);
        print(bar.value);
    }
    public void CallFunction()
    {
        // Only these five exact values open a page; any other value does nothing.
        if (bar.value == 0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parking.city.newdriver");
        }
        else if (bar.value == 0.25f)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.construction.duty");
        }
        else if (bar.value == 0.5f)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rivercross.stunt.driving");
        }
        else if (bar.value == 0.75f)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.forklift.car.transporter.cargo.truck.city.rescue");
        }
        else if (bar.value == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.clash.robot.fight");
        }
    }
}
