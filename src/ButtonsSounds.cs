/*
 * Plays a sound through the SFXManager singleton when the pointer enters, presses or releases the
 * UI object carrying this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonsSounds : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
{
    /// <summary>
    /// When false, all three pointer handlers play nothing.
    /// </summary>
    public bool active = true;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(active) SFXManager.Instance.ButtonHover.PlaySFX();

    }

    public void OnPointerDown(PointerEventData eventData)
    {

        if(active)SFXManager.Instance.ButtonDown.PlaySFX();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(active) SFXManager.Instance.ButtonUp.PlaySFX();
    }
}
