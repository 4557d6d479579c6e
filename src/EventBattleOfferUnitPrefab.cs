/*
 * Names the EventBattleUnit.prefab resource and loads it from the UnitPrefab directory.
 */
using LANNEZO.Core;

/// <summary>
/// EventBattleUnit.prefab
/// </summary>
public class EventBattleOfferUnitPrefab : AbstractVFResource
{
    private const string PrefabName = "EventBattleUnit.prefab";

    protected override string Name { get { return PrefabName; } }
    protected override IVFLocalDirectory LocalDir { get { return VFResourceDirectory.UnitPrefab; } }
}
