using UnityEngine;

/// <summary>
/// The one instance of T in the scene, reached through I once its Awake has run.
/// </summary>
public class BetterMonoBehaviourSingleton<T> : BetterMonoBehaviour where T : MonoBehaviour
{
	public static T I { get; private set; }



	protected override void Awake()
	{
		base.Awake();

		I	= this as T;
	}
}
