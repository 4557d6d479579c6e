/*
 * Request base that keeps the response body as a raw string and maps it to R with LitJson in
 * GetResult, raising VFObjectParseException with a readable summary when mapping fails.
 */
using LitJson;
using System;
using System.Text;

namespace LANNEZO.Core
{
	public abstract class AbstractVFHttpConnectLitDao<R> : AbstractVFHttpConnectDao<string, R>
	{
		//コンストラクタ
		public AbstractVFHttpConnectLitDao(System.Action<R> callback, System.Action<SolteDor.ApiErrorInfo, System.Action> errorDelegate = null) : base(callback, errorDelegate) { }

		//============================
		//　ReSharper disable InconsistentNaming
		//============================
		//----------------
		//　string → T
		//----------------
		protected sealed override string ConvertResult(string result)
		{
			return result;
		}

		//-------------------
		//　Tのチェック
		//-------------------
		protected sealed override bool CheckResultCorrect(string result)
		{
			return VFSettingManager.Delegate.CheckLitDaoResultCorrect(result);
		}

		protected override R GetResult(string result)
		{
			try
			{
				return JsonMapper.ToObject<R>(result);
			}
			catch (Exception e)
			{
				var sb = new StringBuilder();
				sb.Append("error:Parse json failed\n");
				sb.Append("class_name:");
				sb.Append(typeof(R).Name);
				sb.Append("\n");

				var exceptionMessage = e.ToString();
				// Only the exception text's first line is kept; for "X: bad token\n at ..." the
				// added line reads "exception_message:X: bad token".
				var index = exceptionMessage.IndexOf("\n", System.StringComparison.Ordinal);
				// With no newline, or one at position zero, the exception_message line is omitted.
				if (index > 0)
				{
					var errorMessage = exceptionMessage.Substring(0, index);
					sb.Append("exception_message:");
					sb.Append(errorMessage);
					sb.Append("\n");
				}

				throw new VFObjectParseException(sb.ToString(), typeof(R));
			}
		}
	}
}	
