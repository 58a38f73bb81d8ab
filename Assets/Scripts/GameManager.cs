using Stores; /*Provide Stores module */
using System.Collections;  /*Provide interfaces and base classes for non-generic collections.*/
using System.Collections.Generic;  /*Provide interfaces and classes for defining generic collections that allow users to create strongly typed colections that provide better type safety and perform better than non-generic strongly typed collections.*/
using UnityEngine;    /*Unity Engine*/
using UnityEngine.UI;    /*GUI in unity */
using DG.Tweening;  //DG tweening animations 
public class GameManager : MonoBehaviour {

	public UFE ufe;   /*gloabl reference for two game player */
	public GameObject thirdperson_Cam; //instance of thirdperson Camera 
	public GameObject ufe_Cam;  //instance of Ufe camera 
	public GameObject thirdperson; // instance of thirdperson gameobject 
	public GameObject tpscontrols; //instance of tpscontrols gameobject 
	public GameObject gameplay;  //instance of Gameplay gameobject 
	public GameObject paused; //instance of pausemenu gameobject 
	public Image BlackScreen; //instance of blackscreen gameobject 
	public Canvas canvas; // instance of canvas 
	public static bool intialized; //static bool intialized 
	public DefaultCharacterSelectionScreen characterselection; //instance of character Selection Screen 
	public LevelManager levelmanager; // instance of levelmanager 
	public static int fight;  //current fight instance 
	/// <summary>
	/// Static handle so the static FightCompleted can reach this instance. It stays null until
	/// Start runs.
	/// </summary>
	static GameManager gm = null; // static gamemanager 
	void Start()
	{
		gm = GetComponent<GameManager>(); //get components of gamemanager 
		// intialized is static, so this reset on scene load makes the first fight zone after a
		// reload run the full setup again.
		intialized = false; //set intialized to false 
	}
	public void Intiazlizing() //intiazlizing function 
	{
		// Fight setup starts only once the screen is fully black after a 1 s linear fade, which
		// hides the camera swap.
		BlackScreen.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() => // fade in the blackscreen toward fight start then on complete 
			{
				ufe_Cam.SetActive(true);  //activare ufe camera 
				ufe.enabled = true;  //active ufe 
				ufe.awake(); // call awake method in ufe 
				StartCoroutine(lateTrigger());  //start coroutine lateTrigger 
			});
	}
	IEnumerator lateTrigger() // corutine lateTrigger 
	{


		gameplay.SetActive(false);  //deactive gameplay  
		tpscontrols.SetActive(false); // deactive tpscnrols 
		// The fight canvas stays hidden until CheckGameplay sees the battle GUI. It is stored
		// because later fights toggle the same canvas.
		UFE.currentScreen.GetComponentInParent<Canvas>().enabled = false; // ufe canvas disabled 
		canvas = UFE.currentScreen.GetComponentInParent<Canvas>(); // store ufe canvas 


		// Each 0.2 s wait lets the previous menu call take effect before the next one, adding 0.6
		// s after the fade.
		yield return new WaitForSeconds(0.2f);
		UFE.currentScreen.GetComponent<DefaultMainMenuScreen>().GoToStoryModeScreen(); // call DefaultMainMenuScreen
		yield return new WaitForSeconds(0.2f);
		GetComponent<CharacterSelectionScreen>().OnCharacterSelectionAllowed(7,1); //select character 
		yield return new WaitForSeconds(0.2f);
		thirdperson_Cam.SetActive(false);  //disable thirdperson camera 
		thirdperson.SetActive(false); //disable third person 
		// Set only after setup, so a zone reached before this still sees false.
		intialized=true; //intialized as true 
		CheckGameplay(); //check gameplay 
	}
	public static void FightCompleted() // Fightcompleted function 
	{
		gm.FightCompleted1(); //on completion 
		ZalrefenSdk.Instance.ShowSequence(ZalrefenSdk.ADType.Interstitial);  //showsequence interstitail 
		
	}
	public void FightCompleted1()
	{ 
		print("Curlevel "+Preferences.Instance.Level+" LevelUnlock "+Preferences.Instance.LevelUnlock); //print fight detail 
		// The unlock only advances when the level just won is the newest unlocked one, and it
		// stays below Levels.Length. Example: Level 2, LevelUnlock 3, 5 levels gives LevelUnlock
		// 4, while replaying level 0 leaves it at 3.
		if(Preferences.Instance.Level+1==Preferences.Instance.LevelUnlock && Preferences.Instance.LevelUnlock<levelmanager.Levels.Length){
			Preferences.Instance.LevelUnlock++; //next level unlock 

		}
		// Level always advances, even when the unlock does not.
		Preferences.Instance.Level++; // increment the level 
		levelmanager.StartGame();
		canvas.enabled=false; //visibility 
		// A zero-length fade turns the screen black at once, hiding the camera swap before the 1 s
		// fade back in.
		BlackScreen.DOFade(1, 0).SetEase(Ease.Linear).OnComplete(() => // on black screen DOFade
			{

				ufe_Cam.SetActive(false); // disable ufe camera  
				thirdperson_Cam.SetActive(true); // active thirdperson camera 
				thirdperson.SetActive(true); //active thirdperson 
				BlackScreen.DOFade(0, 1).SetEase(Ease.Linear);  
				StartGame();
			});
	}
	public void StartGame()
	{
		tpscontrols.SetActive(true); 
		gameplay.SetActive(true); 
	}
	public void NextFight() // next fight function 
	{
		gameplay.SetActive(false);   //disable gameplay 
		tpscontrols.SetActive(false);  //disable tpscontrols 
		UFE.NextFight();  // Go to next fight 
		BlackScreen.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() =>  //blackscreen oncomplete 
			{
				canvas.enabled = true; //set first previous canvas vibility 
				ufe_Cam.SetActive(true); //enabled ufe camera 
				thirdperson_Cam.SetActive(false); // disabled thirdperson camera 
				thirdperson.SetActive(false);  //dsiabled thirdperson 
				CheckGameplay();   //check gameplay 

			});
	}
	public void CheckGameplay() // check whether the battle gui is loaded 
	{
		// Polls every 0.1 s until the canvas's first child is the spawned BattleGUI, so the black
		// screen lifts only once the fight UI exists. If it never appears, the polling never
		// stops.
		if(canvas.transform.GetChild(0).name=="BattleGUI(Clone)"){
			canvas.enabled=true; //make canvas visible 
			BlackScreen.DOFade(0, 1).SetEase(Ease.Linear); //fade out blackscreen 
		}
		else{
			// Invoke finds the method by its name string, so renaming CheckGameplay would silently
			// stop the polling.
			Invoke("CheckGameplay",0.1f); // call check gameplay function after 
		}
}
	public static void StartFight() //start fight game 
	{
		UFE.storyMode.currentBattle = fight;
		UFE.StartGame(0); // on time 0 
	}
	public void pausebtn() // touch screen button call pausebtn function
	{
		paused.SetActive(true); // pause menu 
		// With timeScale 0, tweens, Invoke and WaitForSeconds also halt until Resumebtn restores
		// 1.
		Time.timeScale=0f; //pause the time 
	}
	public void Resumebtn() //touch screen button call resumebtn function 
	{
		paused.SetActive(false);  //hide pause menu 
		Time.timeScale=1f; //resume gameplay 
	}
		public void GoToMainMenu() // going to  main menu 
	{
		// Reloading the scene reruns Start, which resets intialized.
		Application.LoadLevel("Gameplay"); // loading Gameplay Scene 
	}
}
