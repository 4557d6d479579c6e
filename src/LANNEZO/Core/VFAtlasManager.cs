using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// VF atlas manager.
	/// Atlas オブジェクトのキャッシュクラス コストを下げるために使用
	/// </summary>
	public class VFAtlasManager : AbstractVFPermanent
	{
        #region 定数

        #endregion

        #region 実態

        /// <summary>
        /// The atlas dic.
        /// VF アトラス辞書
        /// </summary>
        IDictionary<string, GameObject> _AtlasDic = new Dictionary<string, GameObject>();


        /// <summary>
        /// Before atlas dic.
        /// 前回使用していたアトラスちゃん
        /// </summary>
        IDictionary<string, GameObject> _BeforeAtlasDic = new Dictionary<string, GameObject>();

        #endregion

        #region IVFInstance<AbstractVFPermanent>

        /// <summary>
        /// Initializes a new instance of the <see cref="LANNEZO.Core.VFAtlasManager"/> class.
        /// ProtectedInstanceType を生成した前提の private constructor
        /// </summary>
        private VFAtlasManager() { }

        #endregion

        #region プロパティ

        /// <summary>
        /// Gets the atlas dic.
        /// アトラス辞書を取得
        /// </summary>
        /// <value>The atlas dic.</value>
        static IDictionary<string, GameObject> AtlasDic { get { return GetInstance<VFAtlasManager>()._AtlasDic; } }

        /// <summary>
        /// Gets the before atlas dic.
        /// 前回のアトラス辞書を取得
        /// </summary>
        /// <value>The before atlas dic.</value>
        static IDictionary<string, GameObject> BeforeAtlasDic { get { return GetInstance<VFAtlasManager>()._BeforeAtlasDic; } }

        /// <summary>
        /// Atlases built from prefabs are created under this manager's GameObject.
        /// </summary>
        static GameObject Manager { get { return GetInstance<VFAtlasManager>().gameObject; } }

        #endregion

		/// <summary>
		/// Load the specified atlas.
		/// リソースを読み込む
		/// </summary>
		/// <param name="atlas">Atlas.</param>
		public static void Load (IVFResourceAtlas atlas)
		{
            if (atlas == null)
            {
                return;
            }

			if (!AtlasDic.ContainsKey(atlas.Path))
			{
                // アセットバンドルとしてアトラスがあった場合
                if (atlas.IsAssetBundle)
                {
                    AssetBundle asset = VFAssetBundleManager.GetAssetBundle(atlas.AssetBundle);
                    // The root is the prefab asset inside the bundle, not an instance of it.
                    GameObject atlasRoot = (GameObject)asset.LoadAsset(atlas.FileName, typeof(GameObject));

                    AtlasDic[atlas.Path] = atlasRoot;
                }
                else
                {

                   var prefabBuilder = new VFPrefabBuilder (null);
                    prefabBuilder.Name = atlas.Path;
                    prefabBuilder.Prefab = atlas;

                    // GetUIAtlas reads the dictionary right after Load, so it relies on Create
                    // having invoked this callback by then.
                    prefabBuilder.Create(Manager, (GameObject gameObject) => {
                        AtlasDic[atlas.Path] = gameObject;
                    });
                }
			}
		}

        /// <summary>
        /// Save の予約
        /// </summary>
        public static void Save()
        {
            // 後で消す
            foreach (var pair in AtlasDic)
            {
                // Unlike the bundle manager, Load does not take atlases back from this set; a path
                // missing from AtlasDic is loaded again.
                BeforeAtlasDic[pair.Key] = pair.Value;
            }

            // 上記終了後にクリアする
            AtlasDic.Clear();
        }


        /// <summary>
        /// 即座に Destroy する
        /// </summary>
        public static void UnloadImmediate(IVFResourceAtlas atlas)
        {
            if (atlas == null)
            {
                return;
            }

            if (!AtlasDic.ContainsKey(atlas.Path))
            {
                return;
            }

            // Passing true allows destroying an asset, which is what an atlas loaded straight from
            // a bundle is. Destruction happens now, not at the end of the frame.
            GameObject.DestroyImmediate (AtlasDic[atlas.Path], true);
            AtlasDic.Remove(atlas.Path);
        }

        /// <summary>
        /// アトラスを Destroy して辞書から外す
        /// </summary>
        public static void Unload(IVFResourceAtlas atlas)
        {
            if (atlas == null)
            {
                return; 
            }


            // 半端対策
            if (!AtlasDic.ContainsKey(atlas.Path))
            {
                return;
            }

            // Destroy is deferred to the end of the frame, but the entry is removed at once, so a
            // later Load builds a new atlas.
            Unload(AtlasDic[atlas.Path]);
            AtlasDic.Remove(atlas.Path);
        }


        /// <summary>
        /// アトラスを Destroy する
        /// </summary>
        public static void Unload(GameObject atlas)
        {
            if (atlas == null)
            {
                return;
            }

            GameObject.Destroy(atlas);
        }

        /// <summary>
        /// Save に沿って Destroy を行う
        /// </summary>
        public static void UnloadBeforeAtlas()
        {
            foreach (var pair in BeforeAtlasDic)
            {
                // Contains compares both key and object, so an entry is kept only if the same
                // object is registered again under the same path. A new object loaded under that
                // path does not protect the old one.
                if (AtlasDic.Contains(pair)) 
                {
                    continue; 
                }
                Unload(pair.Value);
            }

            // 上記終了後にクリアする
            BeforeAtlasDic.Clear();
        }


		/// <summary>
		/// Gets the UI.
		/// UIAtlas を取得する
		/// </summary>
		/// <returns>The UI.</returns>
		/// <param name="atlas">Atlas.</param>
		public static UIAtlas GetUIAtlas (IVFResourceAtlas atlas)
		{
			if (atlas == null)
			{
				return null;
			}
			Load(atlas);
            
            var atlasRoot = AtlasDic[atlas.Path];
            // A null root returns null instead of throwing.
            return atlasRoot == null ? null : atlasRoot.GetComponent<UIAtlas>(); 
		}
	}
}
