/*
 * Request base whose response is parsed into a VFJsonArray, with the validity check handed to the
 * configured global delegate.
 */
namespace LANNEZO.Core
{
	public abstract class AbstractVFHttpConnectArrayDao<R> : AbstractVFHttpConnectDao<VFJsonArray, R>
	{
		//コンストラクタ
		public AbstractVFHttpConnectArrayDao(System.Action<R> callback, System.Action<SolteDor.ApiErrorInfo, System.Action> errorDelegate = null) : base(callback, errorDelegate) { }

		//============================
		//　ReSharper disable InconsistentNaming
		//============================
		//----------------
		//　string → T
		//----------------
		protected sealed override VFJsonArray ConvertResult(string result)
		{
			// A null or empty body yields null, and that null is still passed on to
			// CheckResultCorrect.
			if (string.IsNullOrEmpty(result)) return null;
			return new VFJsonArray(result);
		}

		//-------------------
		//　Tのチェック
		//-------------------
		protected sealed override bool CheckResultCorrect(VFJsonArray result)
		{
			return VFSettingManager.Delegate.CheckArrayDaoResultCorrect(result);
		}
	}
}	
