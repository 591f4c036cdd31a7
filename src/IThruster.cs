using UnityEngine;

/// <summary>
/// Interface for all types of thrusters used within the game
/// </summary>
public interface IThruster
{
	/// <summary>
	/// Each thruster type implements its reaction to a tap at pos.
	/// </summary>
	void SetThrusterByTapInput(Vector2 pos);
}
