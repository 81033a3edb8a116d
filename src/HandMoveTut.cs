using UnityEngine;
using DG.Tweening;

public class HandMoveTut : MonoBehaviour
{
    public bool isRight;
    public Transform posMove;
	// Use this for initialization
	void Start () {
        
        if (!isRight)
        {
           // Both branches slide to posMove and restart, so isRight does not change the motion.
           transform.DOMoveX(posMove.position.x, 0.8f).SetLoops(-1, LoopType.Restart);
        }
        else
        {
           transform.DOMoveX(posMove.position.x, 0.8f).SetLoops(-1, LoopType.Restart);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
