using System.Collections;   /*Provide interfaces and base classes for non-generic collections.*/
using System.Collections.Generic;   /*Provide interfaces and classes for defining generic collections that allow users to create strongly typed colections that provide better type safety and perform better than non-generic strongly typed collections.*/
using UnityEngine;     /*Unity Engine*/

public class NextFight : MonoBehaviour {
	public GameManager gamemanager; //instance of game manager 
	public int fightno; //instance of fightno 
	void OnTriggerEnter(Collider other) // on collider trigger 
	{
		// Matches the object name, not the tag.
		if(other.name=="Player"){ //the name of collider 
			GameManager.fight=fightno; // set fight number 
			// Turning the zone off at once means it can fire only once per scene load.
			gameObject.SetActive(false); // deactive game object 
			// The first fight goes through the full engine setup. Later ones reuse the running
			// engine through NextFight.
			if(!GameManager.intialized){// if false 
				gamemanager.Intiazlizing(); // call intiazliing method 
			}
			else{
				gamemanager.NextFight(); // call nextfight method 

			}
		}
	}
}
