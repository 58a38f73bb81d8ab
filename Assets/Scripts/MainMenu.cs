using System.Collections;   /*Provide interfaces and base classes for non-generic collections.*/
using System.Collections.Generic;   /*Provide interfaces and classes for defining generic collections that allow users to create strongly typed colections that provide better type safety and perform better than non-generic strongly typed collections.*/
using UnityEngine;     /*Unity Engine*/
using UnityEngine.UI;    /*GUI in unity*/
using UnityStandardAssets.Cameras; //standard assets cameras 
using DG.Tweening;  //DG tweening animations 

public class MainMenu : MonoBehaviour {

	public GameObject camera; //instance of camera 
	public GameObject mainmenu; // instance of mainmenu 
	public GameManager gamemanager; //instance of gamemanager 

	void Start()
	{

	}
	public void Playbtn()
	{
		// The orbit camera only follows input after Play is pressed.
		camera.GetComponent<FreeLookCam>().enabled = true; // freelookcam enabled 
		mainmenu.GetComponent<CanvasGroup>().DOFade(0,1).OnComplete(()=> // mainmenu opacity 
			{
				// The menu stays in the scene once it is transparent, so it must stop catching
				// touches or it would cover the controls beneath.
				mainmenu.GetComponent<CanvasGroup>().blocksRaycasts=false; //blocks raycasts 
				mainmenu.GetComponent<CanvasGroup>().interactable=false; //interactables 
				// Controls appear only after the 1 s fade ends.
				gamemanager.StartGame(); // start the game 
			});
	}
	
}
