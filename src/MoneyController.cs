/*
 * Keeps a money total and shows it as the number followed by " $", refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : MonoBehaviour
{
    public int money;

    public Text moneyCountText;

    public void UpdateMoney(int value)
    {
        money += value;
        
        moneyCountText.text = money.ToString() + " $";
    }

    private void Update()
    {
        moneyCountText.text = money.ToString() + " $";
    }
}
