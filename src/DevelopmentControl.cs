/*
 * Keeps one DevelopmentControl alive across scene loads and holds development switches set in the
 * Inspector. Awake runs Singleton, so the first instance persists and any later copy destroys its
 * own GameObject. After each level load, if the active scene is named "Level 03", it finds the
 * scene's ControlReferences. It then turns on that object's safety bar when safetyBar is set, and
 * turns on all of its canvases.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

	public class DevelopmentControl : MonoBehaviour {
		public static DevelopmentControl instance;

		public bool developmentMode;
		public bool safetyBar;
		public bool noCheckpoints;
		public bool noPatternGeneration;
		public bool adsFail;
		public bool skipLoadoutScene;

		public int fakeStartingExperience;
		public int fakeStartingHeight;
		[Header("Google Play Services In iOS")]
		public bool usePlayServicesInIOS;
		public GameObject safetyBarObj;
		public bool usePlayerPrefsSettings = true;
		void Awake () {
			Singleton();
		}

		/// <summary>
		/// Checks the active scene's name rather than the level index it receives, so only a scene
		/// named exactly "Level 03" gets these objects switched on.
		/// </summary>
		public void OnLevelWasLoaded (int level) {
			if (SceneManager.GetActiveScene().name == "Level 03") {
				ControlReferences controlRef = FindObjectOfType<ControlReferences>();
				if (safetyBar) {
					controlRef.safetyBar.SetActive(true);
				}

				int canvasesLength = controlRef.canvases.Length;
				if (canvasesLength > 0) {
					for (int i = 0; i < canvasesLength; i++) {
						controlRef.canvases[i].SetActive(true);
					}
				}
			}

		}

		/// <summary>
		/// The first instance claims the static slot and is kept through scene changes. Any later
		/// instance arriving with a new scene destroys its whole GameObject, so only one set of
		/// switches stays in play.
		/// </summary>
		void  Singleton () {
			if (instance == null) {
				DontDestroyOnLoad(gameObject);
				instance = this;
			

			} else if (instance != this) {
				Destroy(gameObject);
			}
		}
	}
