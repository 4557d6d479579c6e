using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// VF asset bundle manager.
	/// AssetBundle 用管理クラス、リソースの管理
	/// </summary>
	public class VFAssetBundleManager : AbstractVFPermanent
	{
		#region 定数

		#endregion

		#region 実態

		/// <summary>
		/// The asset bundle dic.
		/// アセットバンドルディクショナリー
		/// </summary>
		IDictionary<string, AssetBundle> _AssetBundleDic = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Before asset bundle dic.
        /// 前回のアセットバンドルディクショナリー
        /// </summary>
        IDictionary<string, AssetBundle> _BeforeAssetBundleDic = new Dictionary<string, AssetBundle>();

		#endregion

		#region IVFInstance<AbstractVFPermanent>

		/// <summary>
		/// Initializes a new instance of the <see cref="LANNEZO.Core.VFAssetBundleManager"/> class.
		/// ProtectedInstanceType を生成した前提の private constructor
		/// </summary>
		private VFAssetBundleManager () { }

		#endregion

		#region コンポーネント

		#endregion

		#region プロパティ

		/// <summary>
		/// Gets the instance.
		/// VF アセットバンドル管理クラスのインスタンスを取得
		/// </summary>
		/// <value>The instance.</value>
		static VFAssetBundleManager Instance { get { return GetInstance<VFAssetBundleManager>(); } }

        /// <summary>
        /// Gets the asset bundle dic.
        /// アセットバンドルディクショナリーのインスタンスを取得
        /// </summary>
        /// <value>The asset bundle dic.</value>
        public static IDictionary<string, AssetBundle> AssetBundleDic { get { return Instance._AssetBundleDic; } }

        /// <summary>
        /// Gets the before asset bundle dic.
        /// 前回のアセットバンドルディクショナリーのインスタンスを取得
        /// </summary>
        /// <value>The before asset bundle dic.</value>
        static IDictionary<string, AssetBundle> BeforeAssetBundleDic { get { return Instance._BeforeAssetBundleDic; } }

		#endregion

		#region 静的メソッド

		/// <summary>
		/// Load the asset.
		/// アセットを読み込む
		/// </summary>
		/// <param name="assetBundle">Asset bundle.</param>
		public static void Load (IVFAssetBundle assetBundle)
		{
            // Before中にあった場合はそれを使用する
            if (BeforeAssetBundleDic.ContainsKey(assetBundle.Path))
            {
                // A bundle kept by Save is moved back into the current set instead of being loaded
                // again, so UnloadBeforeAssetBundle will not unload it.
                AssetBundleDic[assetBundle.Path] = BeforeAssetBundleDic[assetBundle.Path];
                BeforeAssetBundleDic.Remove(assetBundle.Path);
                return;
            }

			// アセットバンドルが存在していなかった場合
			if (!AssetBundleDic.ContainsKey(assetBundle.Path))
			{
				AssetBundle asset = null;

				// The using block disposes the WWW once its bundle is taken; only the AssetBundle
				// is kept.
				using (WWW www = new WWW(assetBundle.WWWPath))
                {
                    // The loop runs on the calling thread, so Load returns only after the bundle
                    // is ready or throws once an error is set.
                    while (asset == null)
                    {
                        // エラー
                        if (!string.IsNullOrEmpty(www.error))
                        {
							Debug.Log ("www.error : " + www.error);
                            throw new VFResourceNotFoundException(assetBundle);
                        }
                        
						asset = www.assetBundle;
                    }
					// The cache key is Path, not WWWPath, and every lookup uses Path.
					AssetBundleDic[assetBundle.Path] = asset;
				}
			}
		}

        /// <summary>
        /// Save の予約
        /// </summary>
        public static void Save()
        {
            // 後で消す
            foreach (var pair in AssetBundleDic)
            {
                // Bundles requested again through Load before UnloadBeforeAssetBundle return to
                // the current set; the rest are unloaded there. An existing key is overwritten.
                BeforeAssetBundleDic[pair.Key] = pair.Value;
            }

            // 上記終了後にクリアする
            AssetBundleDic.Clear();
        }

        /// <summary>
        /// Unload the asset.
        /// アセットを追放する
        /// </summary>
        /// <param name="assetBundle">Asset bundle.</param>
		public static void Unload (IVFAssetBundle assetBundle)
		{
			if (assetBundle == null) { return; }

            // 半端対策
            if (!AssetBundleDic.ContainsKey(assetBundle.Path))
			{
				// Unknown or already unloaded paths are ignored, so calling Unload twice does
				// nothing the second time.
				return;
			}

			Unload(AssetBundleDic[assetBundle.Path]);
			AssetBundleDic.Remove(assetBundle.Path);
		}


        public static void Unload (AssetBundle assetBundle)
        {
            if (assetBundle == null) { return; }

            // Passing true also destroys objects already loaded from the bundle.
            assetBundle.Unload(true);
        }

        /// <summary>
        /// Save に沿って Destroy を行う
        /// </summary>
        public static void UnloadBeforeAssetBundle()
        {
            foreach (var pair in BeforeAssetBundleDic)
            {
                Unload(pair.Value);
            }

            // 上記終了後にクリアする
            BeforeAssetBundleDic.Clear();
        }

		#endregion

        /// <summary>
        /// Gets the asset bundle.
        /// このクラスへのショートハンド
        /// </summary>
        /// <returns>The asset bundle.</returns>
        /// <param name="assetBundle">Asset bundle.</param>
        public static AssetBundle GetAssetBundle(IVFAssetBundle assetBundle)
        {
            if (assetBundle == null)
            {
                return null;
            }

            Load(assetBundle);

            // Load either stores a bundle under Path or throws, so this lookup does not miss.
            return AssetBundleDic[assetBundle.Path];
        }
    }
}
