/*
 * Enumerations for melee role, attack kind, hit box effect, animation rig, item effect and
 * third-person camera mode.
 */
using System;
using UnityEngine;

public enum vMeleeType
{
    OnlyDefense,
    OnlyAttack,
    AttackAndDefense
}

public enum vAttackType
{
    Unarmed = 0,
    MeleeWeapon = 1
}

/// <summary>
/// Damage is 1 and Recoil is 2, so the value 3 means both.
/// </summary>
[Flags]
public enum vHitBoxType
{
    Damage = 1,
    Recoil = 2
}

public enum AnimationType
{
    Humanoid,
    Generic
}

public enum ItemEffect
{
    Pulsing,
    Fade,
    None
}
public enum TPCameraMode
{
    FreeDirectional,
    FixedAngle,
    FixedPoint
}
