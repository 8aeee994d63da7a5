using UnityEngine;

/// <summary>
/// Names sixteen body parts, hands to head, numbered from 0 in the listed order.
/// </summary>
public enum vHumanBones
{
    RightHand,
    RightLowerArm,
    RightUpperArm,
    RightShoulder,
    LeftHand,
    LeftLowerArm,
    LetfUpperArm,
    LeftShoulder,
    RightFoot,
    RightLowerLeg,
    RightUpperLeg,
    LeftFoot,
    LeftLowerLeg,
    LeftUpperLeg,
    Chest,
    Head
}
