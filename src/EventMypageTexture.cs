/*
 * Returns a new texture on every read, its file name built from the current event id.
 */
using LANNEZO.Core;

public class EventMypageTexture
{
	public static IVFTexture Background
	{
		get
		{
			return new VFTexture("bg_event_mypage_" + SessionManager.EventCommon.m_event_id + ".png", ResourceDirectory.EventMypage, null);
		}
	}
}
