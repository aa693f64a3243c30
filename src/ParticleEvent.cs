/*
 * Declares three particle event kinds, None, Attack and UI, numbered 0 to 2.
 */
using UnityEngine;

public enum ParticleEvent{
	None,
	Attack,
	UI
}
