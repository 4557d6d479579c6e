/*
 * Downloads one resource to its local path. OnConnect starts the download on the connection
 * manager's coroutine and watches progress reports; a successful end sets Result and IsFinish,
 * while a failure hands the error handler a VFDownloadErrorDto that can restart the download or
 * force the operation to finish. OnPostExecute hides the indicator if asked, reports the resource
 * and result to the callback and returns the result to the base class.
 */
using UnityEngine;
using System;
using SolteDor;
using SolteDor.Core;

namespace LANNEZO.Core
{
	/// <summary>
	/// ダウンロードクラス
	/// </summary>
	public class VFDownloadDao : AbstractVFDataTransmissionDao
	{
		//ダウンロード中
		private Action<float> OnProgress;
		//ダウンロード対象のリソース
		private IVFResource DownloadResource;

		//コールバック
		private Action<IVFResource, bool> CallbackMethod;

		//結果
		private bool Result;

		//ダウンロードした時の情報
		VCDownloadRequest.ProgressInfo ProgressInfo;

        //ダウンロードエラー時のデリゲート
        private Action<VFDownloadErrorDto> ErrorHandleDelegate;


		//ダウンロード時に付与するパラメータ
		VFJsonDictionary DownloadParamas;

        /// <summary>
        /// Counts restarts; incremented after each retry requested through the error DTO.
        /// </summary>
        private int RetryCount;

		//============================
		//　Initialize
		//============================
		//コンストラクタ
		public VFDownloadDao(IVFResource downloadResource, Action<IVFResource, bool> callback, Action<VFDownloadErrorDto> errorDelegate = null, bool isShowIndicator = false, bool isHideIndicator = false, Action<float> onProgress = null, VFJsonDictionary downloadParams = null) : base()
		{
			// The base class's ErrorDelegate keeps its default; download failures use this handler
			// instead, defaulting to the global download error handler.
			ErrorHandleDelegate = errorDelegate ?? VFSettingManager.Delegate.HandleDownloadError;
			DownloadResource = downloadResource;
			CallbackMethod = callback;

			_IsShowIndicator = isShowIndicator;
			_IsHideIndicator = isHideIndicator;

			OnProgress = onProgress;

			DownloadParamas = downloadParams;
		}

		//インジゲータの表示設定
		bool _IsShowIndicator;
		//実行制御系
		protected override bool IsShowIndicator { get { return _IsShowIndicator; } }

		//インジゲータの非表示設定
		bool _IsHideIndicator;
		//実行制御系
		protected override bool IsHideIndicator { get { return _IsHideIndicator; } }


		//------------------------
		//　事前処理
		//------------------------
		protected override void OnPreExecute()
		{
			if (IsShowIndicator) VFLoadingIndicator.Show();

			// The logged URL includes any extra download parameters, matching what OnConnect
			// requests.
			Debug.Log("StartDownload : " + VFStringUtil.ConcatCgiParams(DownloadResource.Url, DownloadParamas));
		}

		//------------------------
		//　イベント定義
		//------------------------
		protected override void OnConnect()
		{

			VFApiConnectManager.Instance.StartCoroutine(VCDownloadUtility.StartDownload(VFStringUtil.ConcatCgiParams(DownloadResource.Url, DownloadParamas), DownloadResource.PathWithExtention, (VCDownloadRequest.ProgressInfo info) =>
			{
				// Progress is forwarded on every report, even before the download has ended.
				if (OnProgress != null) OnProgress(info.progress);

				if (info.downloadData == null) return;

				// Reports before the end only update progress; the result is decided on the final
				// one.
				if (!info.IsEndDownload()) return;

				ProgressInfo = info;

				Result = ProgressInfo.downloadData.Result == VCDownloadResult.Success;

				if (Result)
                {
					IsFinish = true;
				}
				else
                {
					// The DTO carries the failure kind, a retry action, the retry count at the
					// time of failure and a finish action; IsFinish stays false until a retry
					// succeeds or ForceFinish is called.
					ErrorHandleDelegate(new VFDownloadErrorDto(ProgressInfo.downloadData.Result, () =>
					{
						//APIの再通信
						OnConnect();

                        RetryCount++;
					}, RetryCount ,() => IsFinish = true));
				}
			}));
		}

		//============================
		//　サーバーから返ってくる値のCheck系
		//============================
		protected override bool OnPostExecute()
		{
			if (IsHideIndicator) VFLoadingIndicator.Hide();

			Debug.Log("FinishDownload : " + VFStringUtil.ConcatCgiParams(DownloadResource.Url, DownloadParamas) + " Result : " + Result);

			if (CallbackMethod != null) CallbackMethod(DownloadResource, Result);
			ProgressInfo = null;
			// The progress info and its data are released before a forced collection.
			System.GC.Collect();
			return Result;
		}
	}


	/// <summary>
	/// ダウンロードエラー時に返すクラス
	/// </summary>
	public class VFDownloadErrorDto
	{
        public VFDownloadErrorDto(VCDownloadResult result, Action retry, int retryCount, Action finish)
        {
			Result = result;
			Retry = retry;
			RetryCount = retryCount;
			ForceFinish = finish;
        }
		public VCDownloadResult Result { get; private set; }
		public Action Retry { get; private set; }
        public int RetryCount { get; private set; }
        public Action ForceFinish { get; private set; }
	}

}
