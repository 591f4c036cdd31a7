/*
 * Spawns the quick text prefab addy units above this object and sets its child TextMesh to the
 * given string in lower case.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class QuickTextManager : MonoBehaviour {

    public GameObject QuickTextPrefab;
    public GameObject Canvas;

    public float addy = 2.0f;

    public void Spawn(string txt) {

        Vector3 pos = transform.position;
        pos.y += addy;

        // The spawned object has no parent, so it stays where it was spawned even if this object
        // moves.
        GameObject obj = Instantiate(QuickTextPrefab, pos, Quaternion.identity);
        TextMesh textMesh = obj.GetComponentInChildren<TextMesh>();
        textMesh.text = txt.ToLower();

	}
}
