/*
 * Stores the pressed state from OnPress and raises StateChange with it.
 */
using UnityEngine;

public class Pedal : MonoBehaviour
{
    public event System.Action<bool> StateChange;

    public bool IsPressed;

    private void OnPress(bool pressed)
    {
        IsPressed = pressed;

        if (StateChange != null) StateChange(pressed);
    }
}
