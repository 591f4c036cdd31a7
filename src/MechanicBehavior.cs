/*
 * Makes a character wander horizontally between two x borders. It walks to a random point, then
 * shows dust and a working animation for 3 to 8 seconds before choosing the next point. The Moving
 * flag decides whether Update walks. Both places that change state set IsWalking and IsWorking
 * together, so exactly one of them is true.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MechanicBehavior : MonoBehaviour
{
    public float MovementLeftBorder;
    public float MovementRightBorder;

    public float MovementSpeed = 1;

    private Vector3 NextTarget;
    private bool Moving;

    private Animator Anim;

    private ParticleSystem Dust;

    // Use this for initialization

    void Awake()
    {
        Anim = GetComponent<Animator>();
        Dust = GetComponentInChildren<ParticleSystem>();
    }

    void Start()
    {
        SetNextMovement();
    }

    // Update is called once per frame
    void Update()
    {
        if (Moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, NextTarget, Time.deltaTime * MovementSpeed);
            // Exact equality is reached because MoveTowards returns the target once it is within
            // one step.
            if (transform.position == NextTarget)
            {
                SetWorking();
            }

        }
    }

    void SetWorking()
    {
        Moving = false;
        Dust.Play();
        Anim.SetBool("IsWalking", false);
        Anim.SetBool("IsWorking", true);
        // Invoke calls SetNextMovement by name after the random delay, which closes the walk/work
        // loop that Start begins.
        Invoke("SetNextMovement", Random.Range(3f, 8f));
    }

    void SetNextMovement()
    {
        Dust.Stop();
        // Random.value in 0..1 picks a point between the borders at the current y and z. With
        // borders -2 and 4, a value of 0.5 gives x = 1.
        NextTarget = Vector3.Lerp(LeftBorderVector, RightBorderVector, Random.value);
        Moving = true;

        Anim.SetBool("IsWalking", true);
        Anim.SetBool("IsWorking", false);
    }

    Vector3 LeftBorderVector
    {
        get
        {
            return new Vector3(MovementLeftBorder, transform.position.y, transform.position.z);
        }
    }

    Vector3 RightBorderVector
    {
        get
        {
            return new Vector3(MovementRightBorder, transform.position.y, transform.position.z);
        }
    }

    void OnDrawGizmosSelected()
    {
        DrawBorder(LeftBorderVector);
        DrawBorder(RightBorderVector);
    }

    void DrawBorder(Vector3 point)
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(point, point + new Vector3(0, 1, 0));
    }
}
