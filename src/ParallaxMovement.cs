using UnityEngine;

public class ParallaxMovement : MonoBehaviour {

    public GameObject FollowObject;
    public float Movement = .1f;

    private Vector3 centerPosition;

    void Awake() {
        this.centerPosition = transform.position;
    }

	// Use this for initialization
	void Start () {
        // Overwrites any follow object set in the Inspector with the main camera, which must exist
        // when Start runs.
        FollowObject = Camera.main.gameObject;
    }
	
	// Update is called once per frame
    void Update() {
        // Movement 0.1 moves the layer a tenth of the way from its start position toward the
        // camera, making it scroll slower than the foreground.
        Vector2 newpos = Vector2.Lerp(centerPosition, FollowObject.transform.position, Movement);
        transform.position = newpos;
	}
}
