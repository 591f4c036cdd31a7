/*
 * Moves an object toward the Movement point at Speed units per second once StartAnimation is
 * called. The call comes either from other code through IAnimateable or, when StartOnStart is set,
 * after StartDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class MoveAnimateable : MonoBehaviour, IAnimateable
{
    public float Speed = 1;
    public Vector3 Movement;

    private bool moving;
    	
	public bool StartOnStart = false;
	
	public float StartDelay = 3;

    public void StartAnimation()
    {
        RectTransform rt = GetComponent<RectTransform>();
        if (rt)
        {
            // On objects with a RectTransform, Movement is treated as an offset and added to the
            // current position; otherwise it is already the absolute target.
            Movement = rt.transform.position + Movement;
        }

        moving = true;
    }

    void Start()
    {
        if(StartOnStart)
		{
			StartCoroutine("StartDelayedAnimation");
		}		
    }
	
	IEnumerator StartDelayedAnimation()
	{
		yield return new WaitForSeconds(StartDelay);
		StartAnimation();
	}

    void Update()
    {
        if (moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, Movement, Time.deltaTime * Speed);
            if (transform.position == Movement)
            {
                moving = false;
            }

        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(Movement, 0.1f);
    }
}
