/*
 * Holds a level's tutorial: a companion family, a flag for a persistent message, and the steps
 * keyed by move number.
 */
using UnityEngine;

public class Tutorial {
	public CompanionFamily companionFamily;
	public bool persistentMessage = false;
	public TutorialStep[] steps;
}
