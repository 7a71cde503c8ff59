using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Forwards a sell button press to the SellShards_1 component found on the object named
/// "Oldman1Controller".
/// </summary>
public class SellButton_1 : MonoBehaviour
{
    private SellShards_1 sellShards;
    /// <summary>
    /// 0 sells for the first player, 1 for the second.
    /// </summary>
    public int playerId;
    // Start is called before the first frame update
    void Start()
    {
        sellShards = GameObject.Find("Oldman1Controller").GetComponent<SellShards_1>();
    }

    public void Action()
    {
        sellShards.Sell(playerId);
    }
}
