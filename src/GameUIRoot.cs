/*
 * A MonoBehaviour whose constructor, Start and Update all have empty bodies.
 */
using UnityEngine;

public class GameUIRoot : MonoBehaviour {
	
	public GameUIRoot ()
	{
	}

	void Start ()
	{

	}

	void  Update ()
	{

	}
	
}
