/*
 * Marker component; CUSTOM_LoadDashboard destroys its GameObject before loading the dashboard.
 */
using UnityEngine;

public class SCR_PersistentSingleton : MonoBehaviour {
}
