/*
 * Each frame, the Left and Right arrow keys push the rigidbody sideways at points to the left or
 * right of the renderer's bounds center.
 */
using UnityEngine;

public class ThrustInput : MonoBehaviour {
    public float strength;

    private Rigidbody2D rb;
    private Renderer rend;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
        rend = GetComponent<Renderer>();
	
	}
	
	// Update is called once per frame
    void Update() {
        Vector3 center = rend.bounds.center;

        // The offset is half the length of the bounds' extents; for extents (1, 1, 0) that is
        // about 0.71.
        float range = rend.bounds.extents.magnitude / 2;

        Vector3 leftSide = center;
        leftSide.x -= range;

        Vector3 rightSide = center;
        rightSide.x += range;

        center.y -= range;

        // Multiplying by deltaTime turns strength into a per-second amount, so each frame's push
        // depends on frame length.
        float velocity = Time.deltaTime * strength;

        // The Left arrow pushes left at the left point and the Right arrow pushes right at the
        // right point; holding both applies both.
        if(Input.GetKey(KeyCode.LeftArrow)){
            rb.AddForceAtPosition(Vector2.left * velocity, leftSide);
        }
        if(Input.GetKey(KeyCode.RightArrow)){
            rb.AddForceAtPosition(-Vector2.left * velocity, rightSide);
        }

	}
}
