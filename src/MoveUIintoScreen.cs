/*
 * Slides a UI element into its laid-out position. Start records the anchored position as the
 * target and shifts the element away by its own height or width. After StartDelay seconds, Update
 * moves it back at Speed units per second until it arrives.
 */
using UnityEngine;

public class MoveUIintoScreen : MonoBehaviour
{
    public enum MoveInDirectionEnum
    {
        Top,
        Bottom,
        Left,
        Right
    };

    RectTransform _rectTransform;
    Vector2 _startValue;
    Vector2 _targetValue;
    public MoveInDirectionEnum MoveInDirection;

    public float Speed = 150;

    bool _moving;

    public float StartDelay = 3;

    void Start()
    {
        _rectTransform = GetComponent<RectTransform>();
        _targetValue = _rectTransform.anchoredPosition;

        if (MoveInDirection == MoveInDirectionEnum.Top)
        {
            // Top shifts the element up by one height, so a 100-high panel laid out at y 0 starts
            // at y 100.
            _rectTransform.anchoredPosition += new Vector2(0, _rectTransform.rect.height);
        }

        if (MoveInDirection == MoveInDirectionEnum.Bottom)
        {
            _rectTransform.anchoredPosition -= new Vector2(0, _rectTransform.rect.height);
        }

        if (MoveInDirection == MoveInDirectionEnum.Left)
        {
            _rectTransform.anchoredPosition += new Vector2(_rectTransform.rect.width, 0);
        }

        if (MoveInDirection == MoveInDirectionEnum.Right)
        {
            _rectTransform.anchoredPosition -= new Vector2(_rectTransform.rect.width, 0);
        }

        Invoke("StartMoving", StartDelay);
    }

    public void StartMoving()
    {
        _moving = true;
    }

    void Update()
    {
        if (_moving)
        {
            _rectTransform.anchoredPosition = Vector2.MoveTowards(_rectTransform.anchoredPosition, _targetValue, Time.deltaTime * Speed);

            // Movement stops only on the exact target, which MoveTowards reaches once within one
            // step.
            if (_rectTransform.anchoredPosition == _targetValue)
            {
                _moving = false;
            }

        }

    }
}
