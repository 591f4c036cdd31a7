using UnityEngine;

public class ContinueButtonBehavior : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Checked once at start. The button stays hidden until a level is won.
        gameObject.SetActive(Singleton<GameManager>.Instance.SaveGame.LevelsWon > 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
