/*
 * Starts loading the scene at build index 1 in the background as soon as this object starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsynchLoading : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(1);
		yield return async;
	}
}
