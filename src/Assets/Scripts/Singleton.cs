// Singleton<T>: the one T, made on first use and kept across level loads.
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			// Only this getter sets instance, so a T placed in a scene is not reused.
			if(instance == null){
				GameObject obj = new GameObject(typeof(T).Name);
				instance = obj.AddComponent<T>();
				DontDestroyOnLoad(obj);
			}
			return instance;
		}
	}
}
