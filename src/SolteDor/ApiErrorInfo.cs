using SolteDor.Core;

namespace SolteDor
{
	/// <summary>
	/// Why a request failed.
	/// </summary>
	public class ApiErrorInfo
	{
		public VCHttpWebRequest.ErrorStatus errorStatus;
		public string errorMessage;
	}
}
