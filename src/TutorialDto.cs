using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// One step of a tutorial step machine (EventMypageTutorialHelper and its siblings). The numbers
/// are members of the helper's own Tutorial enum; a null NextTutorialNumber ends the chain. Each
/// part that is set (message, finger, effect, masks, proxy button) is built when the step starts.
/// </summary>
public class TutorialDto
{
	public Enum TutorialNumber;
	public Enum NextTutorialNumber;

	/// <summary>The OK popup's text and its button's text (null: "OK").</summary>
	public IVFMessage Message;
	public IVFMessage ButtonMessage;

	/// <summary>Where the OK popup stands (null: the screen's centre) and its height (0: the default).</summary>
	public VFPosition? DialogPosition;
	public int DialogHeight;

	/// <summary>The popup's backdrop picture (null: the common dark mask).</summary>
	public IVFTexture MessageTextureMask;

	public Action OkButtonCallback;

	/// <summary>The action of the screen's own button that the step stands in for.</summary>
	public Action OnClickAction;

	/// <summary>Runs when the machine leaves this step.</summary>
	public Action StepEndAction;

	/// <summary>Runs when the step starts, before its parts are built.</summary>
	public Action ExecuteAction;

	public bool IsExecStarted;
	public FingerDto FingerAnimeDto;
	public IVFTexture EffectPic;
	public List<TutorialMaskDto> MaskDtoList;
	public VFPosition? ProxyButtonPosition;
}

/// <summary>A rectangle of the screen that takes no taps during a tutorial step.</summary>
public class TutorialMaskDto
{
	public VFPosition MaskPosition;
	public int MaskWidth;
	public int MaskHeight;
}
