using UnityEngine;

/// <summary>
/// On each car prefab: the body's material, which the garage colours.
/// </summary>
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
}
