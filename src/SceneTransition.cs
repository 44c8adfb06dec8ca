using UnityEngine;

/// <summary>
/// Scene fade held by the tutorial; it has no behaviour of its own here.
/// </summary>
public class SceneTransition : MonoBehaviour
{
}
