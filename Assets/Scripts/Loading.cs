using System.Collections;   /*Provide interfaces and base classes for non-generic collections.*/
using System.Collections.Generic;   /*Provide interfaces and base classes for non-generic collections.*/
using UnityEngine;     /*Unity Engine*/
using UnityEngine.UI;    /*GUI Engine*/
using UnityEngine.SceneManagement; //Scene management from unity 
using DG.Tweening;  //DG tweening animations 

public class Loading : MonoBehaviour {

	public Image load; //process bar in loading scene instance 
	private AsyncOperation async; // async operation instance 
	public string level; //switching level instance 
	// Use this for initialization
	void Start () {
		// Resets timeScale in case a pause left it at 0, since the tweens and Invoke need running
		// time.
		Time.timeScale=1f; // set time on 1 
		async = SceneManager.LoadSceneAsync ("Gameplay");  //async operation on loading Gameplay scene 
		// Unity holds progress at 0.9 while activation is off, so the scene switches only after
		// the bar's final fill completes.
		async.allowSceneActivation = false; // in start false 
		_Loading ();// calling _loading 
	}
	public void _Loading(){
		// Because progress never passes 0.9 here, this is the ready check. The last fill to 1 then
		// takes 5 s.
		if (async.progress >= 0.9f) { // if loading is complete 
			load.DOFillAmount(1,5).OnComplete(()=> //process bar cloak wise animation 
				{
					async.allowSceneActivation = true;//trigger to Gameplay scene 
				}).WaitForCompletion();
					
		} else {
			load.DOFillAmount(async.progress,1).OnComplete(()=> //process bar cloak wise animation 
				{
					// Each round takes about 1.5 s: a 1 s tween plus a 0.5 s delay.
					Invoke("_Loading",0.5f); // invoke method after intervel 
				}).WaitForCompletion();
		}
	}

	public void OnClick(string level){
		Time.timeScale=1f; // resume time 
		load.fillAmount = 0; //process bar imagae fill amount 
	
		async = SceneManager.LoadSceneAsync (level);  //switching to another scene on level  
	}
}
