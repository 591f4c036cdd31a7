/*
 * Moves the object around a closed loop of Path points at Speed units per second, wrapping from
 * the last point back to the first. Start requires at least two points, can offset the path by the
 * current position once, and starts at Path[0] when AutoStart is set. Update steps toward
 * CurrentTarget, and SetNextTarget advances to the next pair of points. Gizmos draw the points in
 * yellow.
 */
using UnityEngine;

public class LinearMovementBehavior : MonoBehaviour {
	// Use this for initialization
    public bool AutoStart = true;

    public Vector3[] Path;
    private bool Moving;
    public float Speed = 1.0f;

    public bool StartFromCurrentPos;

    private Vector3 CurrentStart;
    private Vector3 CurrentTarget;

    private int _currentIndex = 0;
    
    void Start ()
    {
        if (Path.Length < 2)
        {
            Debug.LogWarning("LinearMovementBehavior needs at least two points to start moving");
            return;
        }

        if (StartFromCurrentPos)
        {
            for (int i = 0; i < Path.Length; i++)
            {
                // The offset is applied once in Start, turning the relative points into world
                // positions.
                Path[i] += transform.position;
            }
        }

        if (AutoStart)
        {
            StartMovement();
        }
    }

    private void StartMovement()
    {
        CurrentStart = Path[_currentIndex];
        CurrentTarget = Path[_currentIndex + 1];

        // Snaps to the first point, so the object jumps there wherever it was placed.
        transform.position = CurrentStart;
        Moving = true;
    }
	// Update is called once per frame
    void Update()
    {
        if (!Moving)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, CurrentTarget, Speed * Time.deltaTime);
        // Exact equality works because MoveTowards returns the target itself once it is within one
        // step.
        if (transform.position == CurrentTarget)
        {
            SetNextTarget();
        }
	}

    /// <summary>
    /// With three points the legs run P0→P1, P1→P2 and P2→P0, then the index wraps to 0 and P0→P1
    /// starts again.
    /// </summary>
    private void SetNextTarget()
    {
        _currentIndex++;
        if (_currentIndex >= Path.Length)
        {
            _currentIndex = 0;
        }
        CurrentStart = Path[_currentIndex];
        if (_currentIndex + 1 >= Path.Length)
        {
            CurrentTarget = Path[0];
        }
        else
        {
            CurrentTarget = Path[_currentIndex + 1];
        }
    }

    void OnDrawGizmosSelected()
    {
        foreach (Vector3 item in Path)
        {
            Gizmos.color = Color.yellow;
            var pos = item;
            if (StartFromCurrentPos)
            {
                pos += transform.position;
            }
            Gizmos.DrawSphere(pos, .1f);
        }
    }
}
