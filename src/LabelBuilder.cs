using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>The game's label: a VFLabelBuilder in the main font whose text may come from ExternalTextKey.</summary>
public class LabelBuilder : VFLabelBuilder
{
	public LabelBuilder()
	{
		Font = ResourceFont.MainFont;
	}

	public LabelBuilder(Action<GameObject> setting) : base(setting)
	{
		Font = ResourceFont.MainFont;
	}

	/// <summary>The key of the text in the external text table; it wins over Text and Message.</summary>
	public string ExternalTextKey { get; set; }

	protected override string GetText()
	{
		if (ExternalTextKey != null) return SingletonBehaviour<ExternalTextController>.Instance.GetText(ExternalTextKey);
		return base.GetText();
	}
}
