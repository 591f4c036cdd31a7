/*
 * Animates one thruster (main, left or right) from tap input. A tap sets a vertical thrust equal
 * to the tap's height distance from the ship and a signed horizontal thrust equal to its x offset,
 * and Update decays both toward zero at ThrustReductionRate per second. Every 0.1 seconds,
 * SetThrusterParticles maps the relevant thrust onto 0..1, plays the Thrusters animation with it
 * and slides the thruster between MinPosition and its starting local position.
 */
using UnityEngine;
[RequireComponent(typeof(Animator))]
public class ThrusterBehavior : MonoBehaviour, IThruster {
    public enum ThrusterTypeEnum {
        Main,
        Left,
        Right
    }

    public ThrusterTypeEnum ThrusterType;

    Animator anim;
    Rigidbody2D rb;
    float _thrustY, _thrustX;



    [Tooltip("Incoming maximal thrust")]
    public Vector2 MaxThrust = new Vector2(4f, 3f);


    [Tooltip("Position with thrusters turned off")]
    public Vector3 MinPosition;

    [Tooltip("Position with thrusters turned off")]
    Vector3 MaxPosition;

    void Awake() {
        anim = GetComponent<Animator>();
        rb = GetComponentInParent<Rigidbody2D>();
        // The authored local position is taken as the fully-on position.
        MaxPosition = transform.localPosition;
    }
    void Start() 
    {
        InvokeRepeating("SetThrusterParticles", 0f, 0.1f);
    }
    void OnDrawGizmos() {
        Gizmos.color = ThrusterType == ThrusterTypeEnum.Main ? Color.red : Color.yellow;
        Gizmos.DrawLine(transform.parent.position + MinPosition, transform.parent.position + transform.localPosition);
    }

    public float ThrustReductionRate = 1f;
    public float EmissionStrenght = 50f;
    public float divider = 2f;

    bool _animating;

    void Update() {
        // _thrustY comes from a distance and is never negative, so it only needs decaying while it
        // is above zero.
        if(_thrustY > 0) {
            _thrustY = Mathf.MoveTowards(_thrustY, 0, ThrustReductionRate * Time.deltaTime);
        }
        if(_thrustX != 0) {
            _thrustX = Mathf.MoveTowards(_thrustX, 0, ThrustReductionRate * Time.deltaTime);
        }
        
        
    }

    public void SetThrusterByTapInput(Vector2 pos)
    {
        // With the ship at (1, 2), a tap at (-1, 5) gives _thrustY 3 and _thrustX -2. A tap below
        // the ship would give the same _thrustY.
        _thrustY = Vector2.Distance(new Vector2(0, pos.y), new Vector2(0, rb.gameObject.transform.position.y));
        _thrustX = pos.x - rb.gameObject.transform.position.x;
    }

    void SetThrusterParticles() {
        float localX = _thrustX;
        float localY = _thrustY;
        float result = 0;

        switch (ThrusterType) {
            case ThrusterTypeEnum.Main:
                if(localY > 0f) {
                    result = Mathf.InverseLerp(0f, MaxThrust.y, localY);
                }
                break;
            case ThrusterTypeEnum.Left:
                if(localX < 0f) {
                    // A tap left of the ship drives the Left thruster. InverseLerp clamps, so with
                    // MaxThrust.x 4, an offset of -2 gives 0.5 and -6 gives 1.
                    result = Mathf.InverseLerp(0f, MaxThrust.x, Mathf.Abs(localX));
                }
                break;
            case ThrusterTypeEnum.Right:
                if(localX > 0f) {
                    result = Mathf.InverseLerp(0f, MaxThrust.x, localX);
                }
                break;
        }


        // thruster particles
        if(!_animating && result > 0) {
            // The animation plays at 1 to 2 times normal speed, depending on the result.
            anim.speed = result + 1;
            anim.Play("Thrusters");
        }
        else if(_animating)
        {
            anim.enabled = false;
        }

        // At a result of 0 the thruster sits at MinPosition, and at 1 it sits at its starting
        // position.
        transform.localPosition = Vector3.Lerp(MinPosition, MaxPosition, result);
    }

}
