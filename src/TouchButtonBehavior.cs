using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns a UI button press into a named thruster on/off call; ThrusterName must match a name
/// InputManager knows.
/// </summary>
public class TouchButtonBehavior : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public string ThrusterName;
    public InputManager InputManager;

    /// <summary>
    /// Called when [pointer up].
    /// </summary>
    /// <param name="eventData">The event data.</param>
    public void OnPointerUp(PointerEventData eventData)
    {
        this.InputManager.SetThrusterActive(ThrusterName, false);
    }

    /// <summary>
    /// Called when [pointer down].
    /// </summary>
    /// <param name="eventData">The event data.</param>
    public void OnPointerDown(PointerEventData eventData)
    {
        this.InputManager.SetThrusterActive(ThrusterName, true);
    }
}
