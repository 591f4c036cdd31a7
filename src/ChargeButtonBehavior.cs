/*
 * Turns a UI Image into a charge meter. While the button is held, by pointer or by the named key,
 * the fill rises at ChargeRate per second; otherwise it falls at DischargeRate per second, and it
 * stays within 0..1. The pointer handlers only set flags, Update works out the pressed state each
 * frame, and GetValue exposes the current fill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChargeButtonBehavior : MonoBehaviour
    , IPointerDownHandler, IPointerUpHandler
{

    public float ChargeRate = 1;
    public float DischargeRate = 1;
    public string KeyName = string.Empty;

    Image image;

    bool isPressed;
    bool pointerPressed;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    public float GetValue()
    {
        return image.fillAmount;
    }

    void Update()
    {
        isPressed = pointerPressed || (KeyName != string.Empty && Input.GetKey(KeyName));

        if (isPressed && image.fillAmount < 1)
        {
            image.fillAmount += ChargeRate * Time.deltaTime;
            if (image.fillAmount > 1)
            {
                image.fillAmount = 1;
            }
        }

        if (!isPressed && image.fillAmount > 0)
        {
            image.fillAmount -= DischargeRate * Time.deltaTime;
            if (image.fillAmount < 0)
            {
                image.fillAmount = 0;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
        pointerPressed = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        pointerPressed = true;
    }
}
