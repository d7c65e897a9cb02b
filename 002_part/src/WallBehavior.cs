using UnityEngine;

/// <summary>
/// An empty component, so walls carry it only as a marker type with no behaviour of its own.
/// </summary>
public class WallBehavior : MonoBehaviour
{
}
