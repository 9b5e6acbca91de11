// Stand-in for the on-screen steering wheel: CurrentFloat, from -1 to 1, follows the player's drag.
using UnityEngine;

public class TouchWheelNick : MonoBehaviour
{
	/// <summary>
	/// Pixels of sideways drag from the middle to a full lock.
	/// </summary>
	private const float FULL_LOCK_DRAG = 100;

	public float CurrentFloat { get; private set; }

	private void OnDrag( Vector2 delta )
	{
		CurrentFloat = Mathf.Clamp( CurrentFloat + delta.x / FULL_LOCK_DRAG, -1, 1 );
	}
}
