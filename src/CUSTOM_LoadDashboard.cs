/*
 * Destroys the object holding SCR_PersistentSingleton, then loads "Scene Dashboard".
 */
using UnityEngine;

public class CUSTOM_LoadDashboard : LoadSceneFromSidebar {
	public override void LoadScene()
	{

		Destroy(FindObjectOfType<SCR_PersistentSingleton>().gameObject);

		Application.LoadLevel("Scene Dashboard");
	}
}
