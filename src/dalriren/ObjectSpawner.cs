/*
 * While the left mouse button is held, spawns a random prefab at the spawner's position, then
 * moves the spawner to a new random horizontal spot and shows the running spawn count.
 */
using UnityEngine;

namespace dalriren
{
    public class ObjectSpawner : MonoBehaviour
    {
        public Transform[] prefabs;
        public float fireRate = 0.25f;
        private float nextFire;
        public GUIText guiCounter;
        private int counter;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            if (Input.GetMouseButton(0) && Time.time > nextFire)
            {
                // With fireRate 0.25, a held button spawns at most about four objects per second.
                nextFire = Time.time + fireRate;
                Instantiate(prefabs[Random.Range(0, prefabs.Length)], transform.position, Quaternion.identity);
                // Keeps x between 10% and 90% of the viewport width, away from the screen edges.
                float newPos = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.1f, 0.9f), 0, 10)).x;
                transform.position = new Vector3(newPos, this.transform.position.y, this.transform.position.z);
                counter++;
                guiCounter.text = string.Empty + counter;
            }
        }
    }
}
