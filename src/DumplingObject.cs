/*
 * Empty marker component that CUSTOM_DestroyDumplings finds and destroys.
 */
using UnityEngine;

public class DumplingObject : MonoBehaviour {

}
