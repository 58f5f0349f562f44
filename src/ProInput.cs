/*
 * Holds a shared static horizontal input value, which Raycastttt reads when the Horizontal axis is
 * near zero.
 */
using UnityEngine;

public class ProInput  {
	public static float pHorizontal;


}
