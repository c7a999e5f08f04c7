/*
 * Reports a state change to the host page when the object is enabled, at its Start, or after every
 * scene load, depending on fireOn.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BrareNexStateEvent : MonoBehaviour {

	public enum SchoolStateEventFireOn
	{
		OnEnable,
		OnStart,
		OnLevelLoad
	}

	public SchoolStateEventFireOn fireOn;
	public bool fireOnce;
	public string stateKey = string.Empty;

	/// <summary>
	/// Shared by all instances across scenes, so with fireOnce a key is reported once per session.
	/// </summary>
	static Dictionary<string,bool> hasFired = new Dictionary<string, bool>();

	void OnEnable()
	{
		if (fireOn == SchoolStateEventFireOn.OnEnable)
		{
			Fire();
		}

		if (fireOn == SchoolStateEventFireOn.OnLevelLoad)
		{
			// Unsubscribing in OnDisable keeps disabled or destroyed objects from getting scene
			// loads.
			SceneManager.sceneLoaded+=OnLevelFinishedLoading;
		}
	}

	void Start()
	{
		if (fireOn == SchoolStateEventFireOn.OnStart)
		{
			Fire();
		}
	}

	void Fire()
	{
		if (stateKey.Length <= 0)
		{
			// The fallback is stored, so later enables reuse this first scene's name.
			// OnLevelLoad gets no such fallback.
			stateKey = SceneManager.GetActiveScene().name;
		}
		FireStateChange();
	}

	void FireStateChange()
	{
		if (fireOnce)
		{
			if (!hasFired.ContainsKey(stateKey))
			{
				BrareNexController.stateChangeEvent(stateKey);
			}
			hasFired[stateKey] = true;
		}
		else
		{
			BrareNexController.stateChangeEvent(stateKey);
		}
	}

	void OnDisable()
	{
		if (fireOn == SchoolStateEventFireOn.OnLevelLoad)
		{
			SceneManager.sceneLoaded-=OnLevelFinishedLoading;
		}
	}

	void OnLevelFinishedLoading( Scene scene, LoadSceneMode mode)
	{

		Debug.Log("this:"+this.gameObject+" stateKey:"+stateKey);
		FireStateChange();
	}
}
