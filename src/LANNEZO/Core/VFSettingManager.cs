using System;
using SolteDor;

namespace LANNEZO.Core
{
	/// <summary>
	/// The game's settings and shared handlers, set once by the program's start.
	/// </summary>
	public static class VFSettingManager
	{
		public static IVFConfig Config { get; set; }
		public static IVFDelegate Delegate { get; set; }
	}

	public interface IVFConfig
	{
		IVFEncryptType ConnectEncryptType { get; }
		int BaseWidth { get; }
		int BaseHeight { get; }
		float SeVolume { get; }
	}

	/// <summary>
	/// The checks every reply goes through and the handlers for errors.
	/// </summary>
	public interface IVFDelegate
	{
		bool CheckLitDaoResultCorrect(string result);
		bool CheckDictionaryDaoResultCorrect(VFJsonDictionary result);
		bool CheckArrayDaoResultCorrect(VFJsonArray result);
		void HandleHttpConnectError(ApiErrorInfo error, Action finish);
		void HandleError(Exception e);
		void HandleDownloadError(VFDownloadErrorDto error);
	}
}
