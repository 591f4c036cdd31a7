using UnityEngine;

    /// <summary>
    /// Controls the rendering and behavior of the level buttons on the world map
    /// Initializes all level buttons on the map
    /// </summary>
    public class WorldMapButtonController : MonoBehaviour
    {
        /// <summary>
        /// Number of levels in each world
        /// </summary>
        public const int levelPerWorld = 9;

        /// <summary>
        /// Where all level buttons get rendered into
        /// </summary>
        [Tooltip("Where all level buttons get rendered into")]
        public GameObject ButtonPanel;

        /// <summary>
        /// How many buttons until a new row starts
        /// </summary>
        [Tooltip("How many buttons until a new row starts")]
        public int MaxButtonsPerRow = 5;

        /// <summary>
        /// Prefab of the level buttons
        /// </summary>
        [Tooltip("Prefab of the level buttons")]
        public GameObject ButtonPrefab;

        /// <summary>
        /// Margin to the next button (right and bottom)
        /// </summary>
        [Tooltip("Margin to the next button (right and bottom)")]
        public Vector2 Margin;

        private LevelButtonBehavior[] _buttons;

        public void Awake()
        {
            // Collected once. By default GetComponentsInChildren skips inactive children, so the
            // buttons must be active at Awake. Slot i of every world uses _buttons[i], so at least
            // levelPerWorld buttons are needed.
            _buttons = ButtonPanel.GetComponentsInChildren<LevelButtonBehavior>();
        }

        /// <summary>
        /// Renders the current available level buttons and hides the locked ones
        /// </summary>
        /// <param name="worldIndex"></param>
        public void Render(int worldIndex)
        {
            // Everything is hidden first, so only the unlocked buttons of this world end up
            // visible.
            foreach(var nextButton in _buttons)
            {
                nextButton.gameObject.SetActive(false);
                nextButton.Reset();
            }

            var gm = GameManager.Instance;
            var won = gm.SaveGame.LevelsWon;

            // worldIndex is zero-based: index 1 covers levels 10 to 18.
            var start = worldIndex * levelPerWorld;

            for(var levelNo = start; levelNo < start + levelPerWorld; levelNo++)
            {
                var nextLevelNo = levelNo + 1;

                // Marks the first unwon level, the one to play next. Levels unlock in order, so
                // the loop stops at the first locked one: with 0 won, only level 1 shows.
                var isNextLevel = (nextLevelNo == won + 1);

                // abort if the level is not unlocked yet
                if(nextLevelNo > won + 1)
                    break;

                var highscore = GameManager.Instance.SaveGame.GetHighscore(nextLevelNo);

                // Same as levelNo % levelPerWorld for non-negative values; levelNo 13 gives slot
                // 4.
                var index = levelNo;

                // calculate index based on world no
                while(index > levelPerWorld - 1)
                {
                    index -= levelPerWorld;
                }

                var button = _buttons[index];

                // Init receives the 1-based level number.
                // Init finds the trophy stars among the active children only.
                button.gameObject.SetActive(true);
                button.GetComponent<LevelButtonBehavior>().Init(nextLevelNo, highscore, isNextLevel);
            }
        }
    }
