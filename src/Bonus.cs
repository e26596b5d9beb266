using System.Collections;
using UnityEngine;

/// <summary>
/// The bonus draw: one run picks a prize of coins at random, pays it and shows it as a tip.
/// </summary>
public class Bonus : MonoBehaviour
{
    public static int[] prizes = { 100, 200, 500, 1000, 2000 };

    // False while a draw runs.
    public bool IsOK = true;

    public void StartBonusGame()
    {
        StartCoroutine(Draw());
    }

    IEnumerator Draw()
    {
        IsOK = false;
        yield return new WaitForSeconds(2f);
        int prize = prizes[Random.Range(0, prizes.Length)];
        PlayerManager.Instance.AddCoins(prize);
        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("获得 " + prize + " 钻石.");
        ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
        IsOK = true;
    }
}
