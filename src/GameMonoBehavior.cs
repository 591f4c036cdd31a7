/*
 * Caches GameManager.Instance in gm during Awake, so subclasses can reach it through a protected
 * field.
 */
using UnityEngine;

public class GameMonoBehavior : MonoBehaviour
{
    protected GameManager gm;

    private void Awake()
    {
        gm = GameManager.Instance;
    }
}
