using Spine.Unity;
using UnityEngine;

/// <summary>
/// Death by a skill for a normal enemy: the skeleton becomes a ragdoll thrown up and away, to the
/// left when isLeft, else to the right.
/// </summary>
public class ExplosionRagdoll2D : MonoBehaviour
{
    public bool isLeft;

    public void Apply()
    {
        SkeletonRagdoll2D ragdoll = GetComponent<SkeletonRagdoll2D>();
        ragdoll.Apply();
        ragdoll.gravityScale = 1;
        if (isLeft)
        {
            ragdoll.RootRigidbody.AddForce(new Vector2(-1f, 2f) * Random.Range(12000, 16000));
        }
        else
        {
            ragdoll.RootRigidbody.AddForce(new Vector2(1f, 2f) * Random.Range(12000, 16000));
        }
    }
}
