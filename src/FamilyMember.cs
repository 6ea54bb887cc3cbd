using UnityEngine;

/// <summary>
/// A family member to rescue; RescueArea switches it on.
/// </summary>
public class FamilyMember : MonoBehaviour
{
}
