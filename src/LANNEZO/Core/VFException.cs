/*
 * Exception types for failed connections and failed object parsing; each logs its details as soon
 * as it is constructed and exposes them through settable properties.
 */
using System;

namespace LANNEZO.Core
{
	//==============================
	//　HttpConnectException
	//==============================
	public class VFHttpConnectException : AbstractVFException
	{
		//================================
		//　Initialize
		//================================
		//コンストラクタ
		public VFHttpConnectException(string url, SolteDor.ApiErrorInfo error)
		{
			Url = url;
			Error = error;

			// A null URL is logged as a placeholder message rather than passed through.
			VFDebug.LogError("ConnectError : ", url ?? "Url is null.");
		}

		//================================
		//　URL
		//================================
		public string Url { get; set; }

		//================================
		//　Error
		//================================
		public SolteDor.ApiErrorInfo Error { get; set; }
	}

	//==============================
	//　VFObjectParseException
	//==============================
	public class VFObjectParseException : AbstractVFException
	{
		//================================
		//　Initialize
		//================================
		//コンストラクタ
		public VFObjectParseException(string errorMessage, Type parseType)
		{
			ErrorMessage = errorMessage;
			ParseType = parseType;

			// The logged message is the full summary built by the caller, such as the class name
			// and first exception line from LitJson mapping.
			VFDebug.LogError(errorMessage);
		}

		//================================
		//　ErrorMessage
		//================================
		public string ErrorMessage { get; set; }

		//================================
		//　ParseType
		//================================
		public Type ParseType { get; set; }
	}
}
