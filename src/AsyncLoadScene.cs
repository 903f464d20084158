/*
 * Starts asynchronous loading of the scene named by sceneName when the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AsyncLoadScene : MonoBehaviour {
    public string sceneName;
	AsyncOperation async;
	
	void Start () {
		StartCoroutine(loadScene());
	}
	IEnumerator loadScene(){
        async = Application.LoadLevelAsync(sceneName);
		yield return async;
	}
}
