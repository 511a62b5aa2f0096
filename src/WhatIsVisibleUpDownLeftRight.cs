/*
 * Four static direction-visibility flags, shared across all instances.
 */
using UnityEngine;

public class WhatIsVisibleUpDownLeftRight : MonoBehaviour
{
	public static bool upIsVisible;
	public static bool downIsVisible;
	public static bool leftIsVisible;
	public static bool rightIsVisible;
}
