using System.Collections;   /*Provide interfaces and base classes for non-generic collections.*/
using System.Collections.Generic;   /*Provide interfaces and classes for defining generic collections that allow users to create strongly typed colections that provide better type safety and perform better than non-generic strongly typed collections.*/
using UnityEngine;     /*Unity Engine*/
using UnityEngine.UI;   /*GUI in unity */
using DG.Tweening;  //DG tweening animations 

public class StartFight : MonoBehaviour {
	public UFE ufe; //instance of ufe 
	public GameObject thirdperson_Cam; //instance of  thirdperson_Cam 
	public GameObject ufe_Cam; //instance of  ufe_Cam 
	public GameObject thirdperson;//instance of thirdperson 
	public Image BlackScreen; //instance of BlackScreen 
	public DefaultCharacterSelectionScreen characterselection; //instance of characterselection 
	public DefaultStageSelectionScreen stageselection; //instance of stage selection 
	public GameManager gamemanager; //instance of game manager 
	private Canvas canvas; //instance of canvas 
	public int fightno; //intance of fightno 
	void Start () {

	}
	public void OnTriggerEnter(Collider other) //on trigger enter event 
	{
		if (other.name == "Player") {
			// The collider is disabled before the fade, so re-entering during or after it cannot
			// start a second setup.
			GetComponent<BoxCollider>().enabled = false; //collider disable 
			BlackScreen.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() => //black screen ddofade manner 
				{
					ufe_Cam.SetActive(true);  //active ufe_Cam
					ufe.enabled = true; //enable ufe
					ufe.awake(); //call awake function 
					StartCoroutine(lateTrigger()); //start lateTrigger method

				});
		}
	}
	IEnumerator lateTrigger() // lateTrigger coroutine 
	{
		GameManager.fight = fightno; //intialize with fight number 
		gamemanager.tpscontrols.SetActive(false); //deactive tps controls 
		UFE.currentScreen.GetComponentInParent<Canvas>().enabled = false; // disabled ufe canvas 
		canvas = UFE.currentScreen.GetComponentInParent<Canvas>(); // store ufe canvas 
		// The canvas is handed to the game manager because its FightCompleted and NextFight toggle
		// this same canvas.
		gamemanager.canvas=canvas; //set to gamamanager canvas 

		// The three 0.2 s waits space out the menu steps, so setup takes 0.6 s after the screen
		// goes black.
		yield return new WaitForSeconds(0.2f); // coroutine delay 
		UFE.currentScreen.GetComponent<DefaultMainMenuScreen>().GoToStoryModeScreen(); //defaultmainmenuscreen  be called
		yield return new WaitForSeconds(0.2f); // coroutine delay 
		// This zone passes 3 and 1, where the game manager's setup passes 7 and 1.
		characterselection.OnCharacterSelectionAllowed(3, 1); //get characterselectionallowed 
		yield return new WaitForSeconds(0.2f);    // coroutine delay 
		GameManager.fight = fightno; //fightno called  
		thirdperson_Cam.SetActive(false); //disabled thidperson camera 
		// This path never sets GameManager.intialized, so a later NextFight zone still takes the
		// full Intiazlizing path.
		thirdperson.SetActive(false); // disable thirdperson 
		CheckGameplay(); //checkgameplay 
	}
	public void CheckGameplay() // check whether the battle gui is loaded 
	{
		// Polls every 0.1 s until BattleGUI(Clone) is the canvas's first child. The screen stays
		// black until then, and polling never stops if it never appears.
		if(canvas.transform.GetChild(0).name=="BattleGUI(Clone)"){
			canvas.enabled=true; // canvs true 
			BlackScreen.DOFade(0, 1).SetEase(Ease.Linear); // DO FAde on black screen
		}
		else{
			// Invoke looks the method up by name, so renaming it stops the polling.
			Invoke("CheckGameplay",0.1f); // invoke method 
		}
	}
}
