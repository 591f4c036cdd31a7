/*
 * Points an EyeBehavior at the nearest of its Targets. It rechecks ten times a second and only
 * writes LookTarget when the nearest target changes.
 */
using UnityEngine;

[RequireComponent(typeof(EyeBehavior))]
public class LookTargetSelector : MonoBehaviour {
    public GameObject[] Targets;
    private EyeBehavior eye;
    private GameObject CurrentTarget;

    // Use this for initialization
    void Start ()
	{
	    eye = GetComponent<EyeBehavior>();
        InvokeRepeating("UpdateLookTarget", 0.0f, 0.1f);
	}

    private void UpdateLookTarget()
    {
        var target = GetClosestTarget();
        if (target != CurrentTarget)
        {
            eye.LookTarget = target;
            CurrentTarget = target;
        }
    }

    public GameObject GetClosestTarget()
    {
        var index = -1;
        // Targets 100000 units away or farther are never chosen. If nothing is closer, or every
        // entry is null or destroyed, the result is null and the eye gets a null target.
        var shortestDistance = 100000f;
        for (int i = 0; i < Targets.Length; i++)
        {
            var target = Targets[i];
            // Unity's null check also skips destroyed targets.
            if (target == null)
            {
                continue;
            }
            var distance = Vector3.Distance(transform.position, target.transform.position);
            // The strict less-than keeps the earlier entry when two distances are equal.
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                index = i;
            }
        }
        if (index < 0)
        {
            return null;
        }
        var closestTarget = Targets[index];
        if (closestTarget == null)
        {
            return null;
        }
        return closestTarget;
    }
}
