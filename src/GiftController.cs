/*
 * Picks one of two gift kinds at random when the object starts and records the choice in
 * GameManager.BonusGift. Kind 0 shows bonus[0] with a coin amount set by key_stage. Kind 1 shows
 * one of bonus[1] to bonus[4], also chosen by key_stage. Only Start runs, so the gift stays fixed
 * for the object's life.
 */
using UnityEngine;

public class GiftController : MonoBehaviour
{
    public GameObject[] bonus;
    public tk2dTextMesh texhMeshcoin;
    private int randomMau;
	// Use this for initialization
	void Start () {
		    
            // Random.Range with int arguments excludes the upper bound, so randomMau is 0 or 1,
            // each about half the time.
            randomMau = Random.Range(0, 2);
            if(randomMau<1)
            {
                bonus[0].SetActive(true);
                GameManager.GetInstance().BonusGift = 0;
                // The amount rises by 1000 for every ten stages up to stage 50, and anything above
                // 50 shows 8000. For example, key_stage 25 falls in the third branch and shows
                // 3000. Commit applies the new text to the mesh.
                if (GameManager.GetInstance().key_stage <= 10)
                {
                    texhMeshcoin.text = "1000";
                    texhMeshcoin.Commit();
                }
                else if (GameManager.GetInstance().key_stage > 10 && GameManager.GetInstance().key_stage <= 20)
                {
                    texhMeshcoin.text = "2000";
                    texhMeshcoin.Commit();
                }
                else if (GameManager.GetInstance().key_stage > 20 && GameManager.GetInstance().key_stage <= 30)
                {
                    texhMeshcoin.text = "3000";
                    texhMeshcoin.Commit();
                }
                else if (GameManager.GetInstance().key_stage > 30 && GameManager.GetInstance().key_stage <= 40)
                {
                    texhMeshcoin.text = "4000";
                    texhMeshcoin.Commit();
                }
                else if (GameManager.GetInstance().key_stage > 40 && GameManager.GetInstance().key_stage <= 50)
                {
                    texhMeshcoin.text = "5000";
                    texhMeshcoin.Commit();
                }
                else
                {
                    texhMeshcoin.text = "8000";
                    texhMeshcoin.Commit();
                }
                
            }
            else
            {
                GameManager.GetInstance().BonusGift = 1;
                // The item bands are uneven: up to 20 gives bonus[1], 21–30 gives bonus[2], 31–54
                // gives bonus[3], and above 54 gives bonus[4].
                if (GameManager.GetInstance().key_stage <= 20)
                {
                    bonus[1].SetActive(true);
                }
                else if (GameManager.GetInstance().key_stage > 20 && GameManager.GetInstance().key_stage <= 30)
                {
                    bonus[2].SetActive(true);
                }
                else if (GameManager.GetInstance().key_stage > 30 && GameManager.GetInstance().key_stage <= 54)
                {
                    bonus[3].SetActive(true);
                }
                else
                {
                    bonus[4].SetActive(true);
                }
            }
	}
}
