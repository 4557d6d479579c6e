using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Instantiates a prefab under the parent: from its asset bundle when the resource lives in one,
	/// otherwise with Resources.Load(Path). The prefab's own components are kept; no widget is added.
	/// </summary>
	public class VFPrefabBuilder : VFGameObjectBuilder
	{
		public VFPrefabBuilder() { }

		public VFPrefabBuilder(Action<GameObject> setting) : base(setting) { }

		/// <summary>The prefab resource (a prefab class of the game, or an atlas).</summary>
		public IVFResource Prefab { get; set; }

		protected override GameObject CreateGameObject(GameObject parent)
		{
			GameObject prefab = Prefab.IsAssetBundle
				? (GameObject)VFAssetBundleManager.GetAssetBundle(Prefab.AssetBundle).LoadAsset(Prefab.FileName, typeof(GameObject))
				: (GameObject)Resources.Load(Prefab.Path, typeof(GameObject));

			var gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
			gameObject.name = Prefab.FileName;
			if (parent != null) gameObject.transform.SetParent(parent.transform, false);
			return gameObject;
		}

		protected override void AddComponents(GameObject gameObject)
		{
		}
	}
}
