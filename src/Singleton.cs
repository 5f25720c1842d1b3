/*
 * Lazily finds and caches the scene's object of type T; with none it logs an error, returns null
 * and searches again on the next access.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour
	where T : MonoBehaviour
{
	protected static T instance;
	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) {
					Debug.LogError("An instance of " + typeof(T) +
					               " is needed in the scene, but there is none.");
				}
			}
			return instance;
		}
	}
}
