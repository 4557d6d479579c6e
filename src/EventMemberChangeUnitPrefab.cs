/*
 * Gives the AbstractVFResource base the EventMemberChangeUnit prefab file name and the unit-prefab
 * directory as its location.
 */
using LANNEZO.Core;

/// <summary>
/// EventMemberChangeUnit プレハブクラス
/// </summary>
public class EventMemberChangeUnitPrefab : AbstractVFResource
{
    private const string PrefabName = "EventMemberChangeUnit.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.UnitPrefab; }
    }
}
