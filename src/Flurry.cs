/*
 * Keeps a single instance alive across scene loads and destroys later copies. The LogEvent
 * overloads accept event data but do nothing with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flurry : MonoBehaviour
{
	public static Flurry Instance;

	// Use this for initialization
	void Awake () {
		// The first instance survives scene loads; any other instance that wakes while it exists
		// destroys its own GameObject.
		if (Instance == null) {
			DontDestroyOnLoad(gameObject);
			Instance = this;
		} 
		else if (Instance != this) 
		{
			Destroy(gameObject);
		}
	}
	
	void Start() {
		
	}
	
	public static void LogEvent(string eventName) {
	}
	
	public static void LogEvent(string eventName, bool timed) {
	}
	
	public static void LogEvent(string eventName, Dictionary<string, string> parameters) {
	}
}
