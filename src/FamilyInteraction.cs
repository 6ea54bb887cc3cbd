using UnityEngine;

/// <summary>
/// The player's interaction with a rescued family member; RescueArea switches it on.
/// </summary>
public class FamilyInteraction : MonoBehaviour
{
}
