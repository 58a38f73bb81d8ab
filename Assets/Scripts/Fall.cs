using System.Collections;    /*Provide interfaces and base classes for non-generic collections.*/
using System.Collections.Generic; /*Provide interfaces and classes for defining generic collections that allow users to create strongly typed colections that provide better type safety and perform better than non-generic strongly typed collections.*/
using UnityEngine;    /*Unity Engine*/
public class Fall : MonoBehaviour {
	public GameManager gamemanager; //instance of gamemanager 
	void OnTriggerEnter(Collider other) //ontrigger event on being triggered by a collider 
	{

		if(other.CompareTag("Player")) { //if collider has tag Player 
			print("Falling"); // print on console Falling 
			// Entering this volume restarts the current level through the level manager. It
			// matches the Player tag, while the fight zones match the object name.
			gamemanager.levelmanager.StartGame();  //call start game method of levelmanager 
		}
	}
}
