using System.Collections;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Leaves the current scene and loads the next: the scene's objects under MainCamera are removed
	/// with every other object that does not survive a scene change, then the new scene's request
	/// runs, its Init is called and its panels are built under MainCamera.
	/// </summary>
	public class VFSceneManager : AbstractVFPermanent
	{
		GameObject mainCamera;

		// Runs the scenes' coroutines.
		public static VFSceneManager SceneController { get { return GetInstance<VFSceneManager>(); } }

		// The UI root every screen is built under.
		public static GameObject MainCamera
		{
			get
			{
				var controller = SceneController;
				if (controller.mainCamera == null)
				{
					var root = new GameObject("UIRoot", typeof(UIRoot));
					DontDestroyOnLoad(root);
					controller.mainCamera = new GameObject("Camera", typeof(Camera), typeof(UICamera));
					controller.mainCamera.transform.SetParent(root.transform, false);
				}
				return controller.mainCamera;
			}
		}

		// Kept on the manager object, so a fresh start has no scene yet.
		AbstractVFScene currentScene;
		public static AbstractVFScene CurrentScene { get { return SceneController.currentScene; } }

		public static void Move(AbstractVFScene scene)
		{
			SceneController.currentScene = scene;
			foreach (Transform child in MainCamera.transform) Destroy(child.gameObject);
			Engine.ClearScene();
			SceneController.StartCoroutine(SceneController.Load(scene));
		}

		IEnumerator Load(AbstractVFScene scene)
		{
			var dao = scene.GetDao() as AbstractVFDataTransmissionDao;
			if (dao != null)
			{
				bool? result = null;
				dao.Execute(ok => result = ok);
				while (result == null) yield return null;
				// A scene whose request failed is not built; the error handler has had the failure.
				if (result == false || CurrentScene != scene) yield break;
			}
			if (scene.BGM != null) scene.BGM.Play();
			// Init before the panels: the offer scene's Init picks the boost its panels show.
			scene.Init();
			foreach (var panel in scene.PanelList) panel.Create(MainCamera);
		}
	}
}
