// Stand-in for UnityEngine.SceneManagement.SceneManager: at the end of the frame the scene's objects
// are destroyed and StandIn.Engine.SceneLoader (the player) creates the named scene's roots.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			StandIn.Engine.LoadScene(sceneName);
		}
	}
}
