using UnityEngine;

/// <summary>
/// Adding this component adds no behavior, because Start is empty.
/// </summary>
public class PlayVideo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{		

		

	}



}
