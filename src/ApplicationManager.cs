using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scene behind the transition: the transition camera comes on and the named scene is
/// loaded once the transition has run.
/// </summary>
public class ApplicationManager : MonoBehaviour {
	public static ApplicationManager instance;
	public float transitionTime = 0.5f;

	string sceneToLoad;

	void Awake(){
		instance = this;
	}

	public void ChangeScene(string sceneName){
		sceneToLoad = sceneName;
		TransitionCamera.instance.enabled = true;
		Invoke("LoadScene", transitionTime);
	}

	void LoadScene(){
		SceneManager.LoadScene(sceneToLoad);
	}
}
