/*
 * Declares sound effects, music and fonts as static handles. Their constructors are private, so
 * only the instances listed here exist. For sound effects and music, Play only writes a log line
 * with the name. For fonts, GetUIFont loads the font prefab on first use and keeps it for later
 * calls.
 */
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The game's sound effects, by file name. There is no audio here: Play only records the sound in
/// the log ("SE se_01").
/// </summary>
public class ResourceSE : IVFResourceSE
{
	/// <summary>
	/// The string is the file name, and Play logs it.
	/// </summary>
	public static readonly IVFResourceSE SE_01 = new ResourceSE("se_01");
	public static readonly IVFResourceSE SE_02 = new ResourceSE("se_02");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_01 = new ResourceSE("se_battle_effect_01");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_02 = new ResourceSE("se_battle_effect_02");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_03 = new ResourceSE("se_battle_effect_03");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_04 = new ResourceSE("se_battle_effect_04");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_05 = new ResourceSE("se_battle_effect_05");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_07 = new ResourceSE("se_battle_effect_07");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_08 = new ResourceSE("se_battle_effect_08");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_09 = new ResourceSE("se_battle_effect_09");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_10 = new ResourceSE("se_battle_effect_10");
	public static readonly IVFResourceSE SE_BATTLE_EFFECT_11 = new ResourceSE("se_battle_effect_11");
	public static readonly IVFResourceSE SE_EVENT_OFFER_01 = new ResourceSE("se_event_offer_01");
	public static readonly IVFResourceSE SE_EVENT_OFFER_02 = new ResourceSE("se_event_offer_02");
	public static readonly IVFResourceSE SE_EVENT_OFFER_03 = new ResourceSE("se_event_offer_03");
	public static readonly IVFResourceSE SE_EVENT_OFFER_04 = new ResourceSE("se_event_offer_04");
	public static readonly IVFResourceSE SE_EVENT_OFFER_05 = new ResourceSE("se_event_offer_05");
	public static readonly IVFResourceSE SE_EVENT_OFFER_06 = new ResourceSE("se_event_offer_06");
	public static readonly IVFResourceSE SE_EVENT_OFFER_07 = new ResourceSE("se_event_offer_07");
	public static readonly IVFResourceSE SE_HUNT_MAP_01 = new ResourceSE("se_hunt_map_01");
	public static readonly IVFResourceSE SE_HUNT_MAP_02 = new ResourceSE("se_hunt_map_02");
	public static readonly IVFResourceSE SE_NEWCARD_01 = new ResourceSE("se_newcard_01");
	public static readonly IVFResourceSE SE_NEWCARD_02 = new ResourceSE("se_newcard_02");
	public static readonly IVFResourceSE SE_NEWCARD_03 = new ResourceSE("se_newcard_03");
	public static readonly IVFResourceSE SE_POWERUP_05 = new ResourceSE("se_powerup_05");
	public static readonly IVFResourceSE SE_RESULT_01 = new ResourceSE("se_result_01");
	public static readonly IVFResourceSE SE_RESULT_03 = new ResourceSE("se_result_03");
	public static readonly IVFResourceSE SE_RESULT_07 = new ResourceSE("se_result_07");
	public static readonly IVFResourceSE SE_RESULT_10 = new ResourceSE("se_result_10");

	/// <summary>
	/// The constructor is private by default, so callers can only use the static fields.
	/// </summary>
	ResourceSE(string name)
	{
		Name = name;
	}

	public string Name { get; private set; }

	public void Play()
	{
		// For example, SE_01.Play() logs "SE se_01".
		Debug.Log("SE " + Name);
	}
}

/// <summary>The game's background music, by file name; Play only records it in the log.</summary>
public class ResourceBGM : IVFResourceBGM
{
	public static readonly IVFResourceBGM BGM01 = new ResourceBGM("bgm01");
	public static readonly IVFResourceBGM BGM13 = new ResourceBGM("bgm13");

	/// <summary>
	/// The constructor is private by default, so BGM01 and BGM13 are the only instances.
	/// </summary>
	ResourceBGM(string name)
	{
		Name = name;
	}

	public string Name { get; private set; }

	public void Play()
	{
		// For example, BGM13.Play() logs "BGM bgm13".
		Debug.Log("BGM " + Name);
	}
}

/// <summary>The game's NGUI bitmap fonts, font prefabs loaded from Resources/Font/.</summary>
public class ResourceFont : IVFResourceFont
{
	public static readonly IVFResourceFont MainFont = new ResourceFont("MainFont");
	public static readonly IVFResourceFont StatusFont = new ResourceFont("StatusFont");
	public static readonly IVFResourceFont SubFont = new ResourceFont("SubFont");

	/// <summary>
	/// This stays null until the first GetUIFont call, after which it caches the loaded font.
	/// </summary>
	UIFont Font;

	ResourceFont(string name)
	{
		Name = name;
	}

	public string Name { get; private set; }

	public UIFont GetUIFont()
	{
		// The prefab is loaded from "Font/" plus the name, for example "Font/MainFont", and its
		// UIFont component is taken. Unity's null check also counts a destroyed object as null, so
		// a destroyed font is loaded again.
		if (Font == null) Font = Resources.Load<GameObject>("Font/" + Name).GetComponent<UIFont>();
		return Font;
	}
}
