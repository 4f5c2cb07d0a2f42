// Stand-in for the Unity engine: scenes (the host registers them; a load happens at the end of the frame)
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	public class SceneManager
	{
		public static Scene GetActiveScene()
		{
			int index = Engine.activeScene;
			return index < 0 ? new Scene("", -1) : new Scene(Engine.scenes[index].Key, index);
		}

		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }

		public static void LoadScene(string sceneName)
		{
			int index = Engine.scenes.FindIndex(s => s.Key == sceneName);
			if (index < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.RequestLoad(index);
		}
	}
}
