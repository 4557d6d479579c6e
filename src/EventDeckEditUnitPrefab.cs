/*
 * Resource entry for the event deck edit screen prefab, loaded from the unit prefab directory.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventDeckEditUnitPrefab : AbstractVFResource
{
    protected override string Name { get { return "EventDeckEditUnit.prefab"; } }

    /// <summary>
    /// ディレクトリ情報
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return VFResourceDirectory.UnitPrefab; } }
}
