/*
 * Request base whose response body is parsed into a VFJsonDictionary and validated by the
 * configured global delegate.
 */
namespace LANNEZO.Core
{
	public abstract class AbstractVFHttpConnectDicDao<R> : AbstractVFHttpConnectDao<VFJsonDictionary, R>
	{
		//コンストラクタ
		public AbstractVFHttpConnectDicDao(System.Action<R> callback, System.Action<SolteDor.ApiErrorInfo, System.Action> errorDelegate = null) : base(callback, errorDelegate) { }

		//============================
		//　ReSharper disable InconsistentNaming
		//============================
		//----------------
		//　string → T
		//----------------
		protected sealed override VFJsonDictionary ConvertResult(string result)
		{
			// Unlike the array variant there is no empty-body check; the body goes straight to the
			// dictionary constructor.
			return new VFJsonDictionary(result);
		}

		//-------------------
		//　Tのチェック
		//-------------------
		protected sealed override bool CheckResultCorrect(VFJsonDictionary result)
		{
			return VFSettingManager.Delegate.CheckDictionaryDaoResultCorrect(result);
		}
	}
}	
