using UnityEngine;

public delegate void VoidEventHandler();

public delegate void UnitEventHandler(Unit unit);

/// <summary>
/// Raised on the killer.
/// </summary>
public delegate void UnitKillEventHandler(Unit killer, Unit killed);

public delegate void SpecialAttackEventHandler(int index);

public delegate void PropEventHandler(Prop prop);

public delegate void ItemEventHandler(Item item);

public delegate void MobCountEventHandler(int newCount);

public delegate void OnCollisionEventHandler(Collision collision);

public delegate void UIButtonKeyEventHandler(UIButtonKeys buttonKey);

public delegate void MirrorImageAttackEvent();

public delegate void MirrorImageMoveEvent(float angle);

public delegate void MirrorImageImageNumUpdatedEvent(int numCopies);
