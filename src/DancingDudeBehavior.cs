using Assets.GameBase;
using UnityEngine;

/// <summary>
/// Lets a dude of the party wander from one random spot to the next inside its area.
/// </summary>
public class DancingDudeBehavior : MonoBehaviour
{
    public float Speed = 1f;

    Bounds _area;
    Vector3 _target;
    bool _dancing;

    public void Init(Bounds area)
    {
        _area = area;
        _target = area.GetRandomPosition();
        _dancing = true;
    }

    void Update()
    {
        if (!_dancing)
            return;

        transform.position = Vector3.MoveTowards(transform.position, _target, Speed * Time.deltaTime);
        if (transform.position == _target)
        {
            _target = _area.GetRandomPosition();
        }
    }
}
