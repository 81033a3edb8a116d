using UnityEngine;

/// <summary>
/// The map section or the stage that a map button stands for.
/// </summary>
public class SelectItem : MonoBehaviour
{
    public int index;
}
