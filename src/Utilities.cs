/*
 * Small static helpers for sorting a string's characters, drawing random numbers and turning
 * degree angles into XY-plane vectors.
 */
using UnityEngine;
using System;

public class Utilities {
	public static string Alphabetize(string s) {
		// Convert to char array. 
		char[] a = s.ToCharArray();
		
		// Sort letters. 
		Array.Sort (a);
		
		// Return modified string. 
		return new string(a);
	}
	public static float RandomFloat(float max) {
		return UnityEngine.Random.Range(0.0f, max);
	}
	public static float RandomBinomial(float max=1.0f) {
		// The difference of two uniform draws lies in [-max, max] and clusters around 0.
		return RandomFloat(max) - RandomFloat(max);
	}
	public static bool RandomBoolean() {
		return UnityEngine.Random.value > 0.5f;
	}
	public static Vector3 OrientationAsVector(float orientation) {
		// Degrees measured from +x: 90 gives (0,1,0).
		return new Vector3(Mathf.Cos(orientation*Mathf.Deg2Rad), Mathf.Sin(orientation*Mathf.Deg2Rad), 0.0f);
	}
	public static Vector3 PolarOffset(float distance, float angle) {
		return new Vector3(distance*Mathf.Cos(angle*Mathf.Deg2Rad), distance*Mathf.Sin(angle*Mathf.Deg2Rad), 0.0f);
	}
}
