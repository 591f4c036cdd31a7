/*
 * Survives scene loads through DontDestroyOnLoad only for players whose save lacks the golden
 * wrench; GoogleAdController later finds it, calls Show and destroys it.
 */
using Assets.GameBase;
using UnityEngine;

namespace Assets
{
    public class GoogleAdPreloader : MonoBehaviour
    {
        private bool _adIsLoaded;

        // Use this for initialization
        public void Start () {
            if (Singleton<GameManager>.Instance.SaveGame.HasGoldenWrench) return;
            DontDestroyOnLoad(gameObject);
        }
        public void Show()
        {
            if (!_adIsLoaded)
            {
                return;
            }
        }
    }
}
