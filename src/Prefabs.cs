/*
 * Each class names one prefab file and the folder it is loaded from, by overriding Name and
 * LocalDir of AbstractVFResource. The screens build from these with VFPrefabBuilder, so the file
 * name here must match the prefab's file exactly.
 */
using LANNEZO.Core;

// The game's prefab resources that the screens build with VFPrefabBuilder.

public class CardDetailUnitPrefab : AbstractVFResource
{
	protected override string Name { get { return "CardDetailUnit.prefab"; } }
	/// <summary>
	/// This prefab comes from the framework's UnitPrefab folder, not from one of the game's
	/// ResourceDirectory folders.
	/// </summary>
	protected override IVFLocalDirectory LocalDir { get { return VFResourceDirectory.UnitPrefab; } }
}

public class LoadVerticalScrollbarPrefab : AbstractVFResource
{
	/// <summary>
	/// The file is VerticalScrollbar.prefab, even though the class name starts with Load.
	/// </summary>
	protected override string Name { get { return "VerticalScrollbar.prefab"; } }
	/// <summary>
	/// This folder is "Prefab/" under the resources.
	/// </summary>
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.Prefab; } }
}

public class GemEffectPrefab : AbstractVFResource
{
	protected override string Name { get { return "GemEffect.prefab"; } }
	/// <summary>
	/// The effect prefabs live in "Prefab/Effect/". The same folder is used by every class below.
	/// </summary>
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EffectPrefab; } }
}

public class LoginBonusEffectPrefab : AbstractVFResource
{
	protected override string Name { get { return "LoginBonusEffect.prefab"; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EffectPrefab; } }
}

public class PopupOpenEffectPrefab : AbstractVFResource
{
	protected override string Name { get { return "PopupOpenEffect.prefab"; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EffectPrefab; } }
}

public class SpecialAbilityEffectPrefab : AbstractVFResource
{
	protected override string Name { get { return "SpecialAbilityEffect.prefab"; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EffectPrefab; } }
}

public class EventMypageOfferButtonEffectPrefab : AbstractVFResource
{
	protected override string Name { get { return "EventMypageOfferButtonEffect.prefab"; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EffectPrefab; } }
}

public class EventMypageRoutineButtonEffectPrefab : AbstractVFResource
{
	protected override string Name { get { return "EventMypageRoutineButtonEffect.prefab"; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EffectPrefab; } }
}
