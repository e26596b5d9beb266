using UnityEngine;

/// <summary>
/// The scene's car prefabs, indexed by car id.
/// </summary>
public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;

    public GameObject[] prefabs;

    void Awake()
    {
        gameContext = this;
    }
}
