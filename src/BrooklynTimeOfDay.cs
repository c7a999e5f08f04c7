/*
 * Inherits all behaviour from TimeOfDay and adds no members.
 */
using UnityEngine;

public class BrooklynTimeOfDay : TimeOfDay {
	
}
