// Stand-in for the analytics service, which can't be had here: it records and prints each event.
using System.Collections.Generic;
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour {
	public static UnityAnalyticsIntegration instance;

	public List<string> events = new List<string>();

	void Awake(){
		instance = this;
	}

	void Record(string analyticsEvent){
		events.Add(analyticsEvent);
		print("Analytics: " + analyticsEvent);
	}

	public void TutorialStarted(float time){
		Record("TutorialStarted time " + time.ToString("0.0"));
	}

	public void TutorialCompleted(float time){
		Record("TutorialCompleted time " + time.ToString("0.0"));
	}

	public void LevelCompleted(string levelID, bool firstTime, int bombs, int steps, int retries, float time){
		Record("LevelCompleted " + levelID + " firstTime " + firstTime + " bombs " + bombs + " steps " + steps + " retries " + retries + " time " + time.ToString("0.0"));
	}

	public void LevelExit(string levelID, int retries, float time){
		Record("LevelExit " + levelID + " retries " + retries + " time " + time.ToString("0.0"));
	}

	public void UserLevelTestedAndSaved(string password, int retries, float time){
		Record("UserLevelTestedAndSaved " + password + " retries " + retries + " time " + time.ToString("0.0"));
	}
}
