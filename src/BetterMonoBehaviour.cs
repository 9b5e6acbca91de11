using UnityEngine;

/// <summary>
/// MonoBehaviour that keeps its Transform in ThisT from Awake on.
/// </summary>
public class BetterMonoBehaviour : MonoBehaviour
{
	public Transform ThisT { get; private set; }



	protected virtual void Awake()
	{
		ThisT	= transform;
	}
}
