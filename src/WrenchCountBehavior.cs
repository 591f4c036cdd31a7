using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Responsible for updating the displayed wrench count
/// This will be called every second to slowly count up / down
/// to have a very pleasant visualization of the count change 
/// </summary>
[RequireComponent(typeof(Text))]
[RequireComponent(typeof(PulseObjectBehavior))]
public class WrenchCountBehavior : MonoBehaviour
{
	/// <summary>
	/// Time between two updates of the display
	/// </summary>
	public float UpdateDisplaySpeed = 1f;

	/// <summary>
	/// current counted display value
	/// </summary>
	private int _currentDisplayCount;

	/// <summary>
	/// Target value which was set
	/// </summary>
	private int _targetDisplayCount;

	/// <summary>
	/// The text this script gets bound to
	/// </summary>
	private Text _text;

	private PulseObjectBehavior _pulseObject;

	void Start()
	{
		_text = GetComponent<Text>();
		_pulseObject = GetComponent<PulseObjectBehavior>();
		// UpdateDisplaySpeed is read only here; changing it later does not alter the interval.
		InvokeRepeating("UpdateDisplay", 0, UpdateDisplaySpeed);
	}

	/// <summary>
	/// Adds a amount of two the display count values
	/// </summary>
	/// <param name="amount">amount to add (or subtract if &lt; 0)</param>
	/// <param name="instant">instantly add the value. Otherwise count up/ down</param>
	public void AddAmount(int amount, bool instant = false)
	{
		// Both counts start at 0, so a non-instant first amount counts up from 0. With instant,
		// current and target move together and the display jumps.
		_targetDisplayCount += amount;
		if(instant == true)
		{
			// currentCount gets the amount to show up instantly
			_currentDisplayCount += amount;
		} else 
		{
			// the counting in UpdateDisplay will handle this
		}
	}

		
	/// <summary>
	/// Display routine invoked by unity every "UpdateDisplaySpeed" seconds
	/// Updates the text object textfield 
	/// </summary>
	private void UpdateDisplay()
	{
		// One step per tick: a change of 25 at the default 1 second takes 25 seconds. The pulse
		// runs while counting and stops at the target.
		if(_currentDisplayCount != _targetDisplayCount)
		{
			if(_pulseObject.Pulsing == false)
			{
				_pulseObject.Pulsing = true;
			}

			// if the current displayed value is below target: count up
			if(_currentDisplayCount < _targetDisplayCount)
			{
				_currentDisplayCount++;
			} else
			{
				// current value is higher: count down
				_currentDisplayCount--;
			}
		} 
		// do not update if we are at target
		else if(_pulseObject.Pulsing == true)
		{
			_pulseObject.Pulsing = false;
		}
		
		// update the displayed textfield
		_text.text = _currentDisplayCount + string.Empty;
	}
}
