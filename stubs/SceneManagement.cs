// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), which can't be had here: the other
// scenes (the title) are not part of this code, so loading one only says which.
using System;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName){
			Console.WriteLine("SceneManager: would load the scene " + sceneName);
		}
	}
}
