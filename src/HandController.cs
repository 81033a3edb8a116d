/*
 * Bobs the object 0.3 units downward without end, using an elastic ease. It runs on unscaled time,
 * so a timeScale of 0 doesn't stop it.
 */
using UnityEngine;
using DG.Tweening;

public class HandController : MonoBehaviour {

    void OnEnable()
    {
        transform.DOMoveY(transform.position.y - 0.3f, 1f).SetLoops(-1).SetUpdate(true).SetEase(Ease.OutElastic);
    }
}
