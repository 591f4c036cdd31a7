using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down whole seconds before a level starts, showing them in its Text if it has one.
/// </summary>
public class CountdownBehavior : MonoBehaviour
{
    public delegate void CountdownCompleted();

    public event CountdownCompleted OnCountdownCompleted;

    [Tooltip("Seconds counted down before the level starts")]
    public int Seconds = 3;

    public void StartTimer()
    {
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        var text = GetComponent<Text>();
        for (int left = Seconds; left > 0; left--)
        {
            if (text != null)
            {
                text.text = left + string.Empty;
            }
            yield return new WaitForSeconds(1);
        }

        if (OnCountdownCompleted != null)
        {
            OnCountdownCompleted();
        }
    }
}
