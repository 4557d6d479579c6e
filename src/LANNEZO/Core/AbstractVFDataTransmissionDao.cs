/*
 * Base for one network operation run in three stages, PreExecute, Connect and PostExecute, which
 * the constructor wires to the overridable OnPreExecute, OnConnect and OnPostExecute. Subclasses
 * set IsFinish when their connection ends, and PostExecute passes OnPostExecute's result to the
 * callbacks added through Execute.
 */
using System;
using UnityEngine;
using SolteDor;
using SolteDor.Core;

namespace LANNEZO.Core
{
	public abstract class AbstractVFDataTransmissionDao : IVFDao
	{
		//エラー発生時デリゲート
		protected Action<ApiErrorInfo, Action> ErrorDelegate;

		//終了フラグ
		public bool IsFinish;

		//============================
		//　Initialize
		//============================
		//コンストラクタ
		public AbstractVFDataTransmissionDao(Action<ApiErrorInfo, Action> errorDelegate = null)
		{
			// Without an explicit handler, failures go to the globally configured HTTP error
			// handler.
			ErrorDelegate = errorDelegate ?? VFSettingManager.Delegate.HandleHttpConnectError;
			// Binding the virtual methods here means each stage runs the subclass's override.
			PreExecute += OnPreExecute;
			Connect += OnConnect;
			PostExecute += () =>
			{
				var result = OnPostExecute();
				if (Callback != null) Callback(result);
			};
		}

		//==============================
		//	IVFDao
		//==============================
		//事前処理
		public Action PreExecute { get; protected set; }
		//接続処理
		public Action Connect { get; protected set; }
		//事後処理
		public Action PostExecute { get; protected set; }
		//コールバック
		protected Action<bool> Callback { get; set; }

		//============================
		//　ApiConnectManagerから呼び出される
		//============================
		public void Execute(Action<bool> callback = null)
		{
			// Callbacks are combined with +=, so calling Execute more than once keeps the earlier
			// callbacks as well.
			if (callback != null) Callback += callback;
			VFApiConnectManager.Execute(this);
		}

		//インジゲータ表示フラグ
		protected virtual bool IsShowIndicator { get { return false; } }

		//インジゲータ非表示フラグ
		protected virtual bool IsHideIndicator { get { return false; } }

        //------------------------
        //　事前処理
        //------------------------
        protected virtual void OnPreExecute()
        {
			//NOP
        }

		//事後処理
		protected virtual bool OnPostExecute()
		{
			return true;
		}

		//------------------------
		//　接続処理 - override
		//------------------------
		protected abstract void OnConnect();
	}
}
