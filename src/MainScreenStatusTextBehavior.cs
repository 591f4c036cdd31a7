/*
 * Fills the Text's format template with 0 for {0} and the saved star total for {1}.
 */
using Assets.GameBase;
using UnityEngine;
using UnityEngine.UI;

public class MainScreenStatusTextBehavior : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        var save = Singleton<GameManager>.Instance.SaveGame;
        var text = GetComponent<Text>();
        text.text = string.Format(text.text, 0, save.Stars);

    }
}
