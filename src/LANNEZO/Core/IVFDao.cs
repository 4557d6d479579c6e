using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// One queued request or download, run by VFApiConnectManager stage by stage.
	/// </summary>
	public interface IVFDao
	{
		Action PreExecute { get; }
		Action Connect { get; }
		Action PostExecute { get; }
	}
}
