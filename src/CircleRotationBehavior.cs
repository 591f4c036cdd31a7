using UnityEngine;

public class CircleRotationBehavior : MonoBehaviour {
    public Vector3 radius = new Vector3(0, 3, 0);
    Quaternion rotation;
    public float speed = 1.0f;
    public bool aroundPivot = false;

    Vector3 startPos;
    float currentRotation;

    // Start is called before the first frame update
    void Start() {
        // The orbit centre stays fixed at the start position.
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update() {
        // A speed of 1 turns 100 degrees per second.
        currentRotation += speed * Time.deltaTime * 100;
        rotation.eulerAngles = new Vector3(0, 0, currentRotation);
        if (aroundPivot == true)
        {
            transform.rotation = rotation;
        }
        else
        {
            // The radius offset from the centre is rotated about Z.
            transform.position = startPos + (rotation * radius);
        }
    }
}
