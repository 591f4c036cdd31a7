using UnityEngine;

/// <summary>
/// Contains all "worlds" on the world map
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class WorldSpriteBehavior : MonoBehaviour
{
	/// <summary>
	/// All positions in this world MOK can fly to
	/// </summary>
	[Tooltip("All positions in this world MOK can fly to")]
	public Vector2[] WorldPositions;

	public Vector3 GetWorldPosition(int levelNo)
	{
		// Maps a global level number onto this world's slot 1..9: 12 becomes 3 and 18 stays 9. A
		// value of 0 or below gives index -1 and throws.
		while(levelNo > LevelManager.LevelsPerWorld)
		{
			levelNo -= LevelManager.LevelsPerWorld;
		}

		var pos = WorldPositions[levelNo - 1];

		// z is fixed at -1 whatever this sprite's z is.
		return new Vector3(transform.position.x + pos.x, transform.position.y + pos.y, -1f);
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		for(var i = 1; i <= WorldPositions.Length; i++)
		{
			// Level numbers are 1-based, matching GetWorldPosition.
			Gizmos.DrawSphere(GetWorldPosition(i), 0.1f);
		}
	}
}
