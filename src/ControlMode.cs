/*
 * Declares two control modes, simple and touch, numbered 1 and 2.
 */
using UnityEngine;

public enum ControlMode{
	simple = 1,
	touch = 2
}
