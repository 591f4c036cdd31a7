/*
 * On a click over this object, spawns 20 blood objects at the clicked world point, each pushed by
 * its own random 2D force.
 */
using UnityEngine;

public class BloodExplosion : MonoBehaviour {

	public GameObject BloodPrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	private Vector2 getExplosionVector()
	{
		int MinForce = -250;
		int MaxForce = 250;
		
		// Integer Random.Range excludes the maximum, so each component lies in -250..249.
		int x = Random.Range(MinForce, MaxForce);
		int y = Random.Range(MinForce, MaxForce);
		
		return new Vector2(x, y);
	}
	
	void OnMouseDown()
	{
		Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        touchPos.z = 0;
		
		for(int i = 0; i < 20; i++)
		{
			GameObject blood = Instantiate(BloodPrefab, touchPos, Quaternion.identity);
            blood.GetComponent<Rigidbody2D>().AddForce(getExplosionVector());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
