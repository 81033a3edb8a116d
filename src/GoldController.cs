using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GoldController : MonoBehaviour {
    #region Globals
    GameObject TotalGold;
    public bool isMagnet;
    public int _value;
    #endregion

    #region Methods
    // Use this for initialization
    void Start () {
        // Random upward impulse so dropped coins scatter before they can be picked up.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(0.6f, 0.8f)) * Random.Range(20, 30));

        //Hủy viên tiền nếu sau bao nhiêu giây không nhặt.
        Destroy(gameObject, 8);

        //Các viên tiền sẽ nhấp nháy trước khi biến mất
        Invoke("CoinSapMat", 5);
    }

    //Coin nhấp nháy lặp lại mỗi 0.5 giây
    void CoinSapMat()
    {
        StartCoroutine(CoinNhapNhay());
        // Reschedules itself every 0.5 seconds until the object is destroyed; each blink dims for
        // 0.2 seconds of that.
        Invoke("CoinSapMat", 0.5F);
    }

    //Hiệu ứng nhấp nháy
    IEnumerator CoinNhapNhay()
    {
        GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.2F);
        GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }

    //Bắt đầu Coin bay vào gem
    void CoinFly()
    {
        TotalGold = GameObject.FindGameObjectWithTag("TotalGold");
        // Update calls this once per pickup: clearing isMagnet keeps it to a single tween toward
        // the purse. It needs an object tagged "TotalGold" in the scene.
        isMagnet = false;
        transform.DOMove(TotalGold.transform.position, Random.Range(0.3f, 0.7f)).OnComplete(CoinMoveFinish);
    }

    //Coin bay vào túi tiền xong
    void CoinMoveFinish()
    {
        // Credits both the running total and this stage's tally before the coin is removed.
        GameManager.GetInstance().TotalCoin += _value;
        GameManager.GetInstance().TotalgoldStage += _value;
        Destroy(gameObject);
    }
    #endregion

    #region Events
    // Update is called once per frame
    void Update () {
        if (isMagnet)
            CoinFly();
    }
    #endregion
}
