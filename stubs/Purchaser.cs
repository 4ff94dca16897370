// Stand-in for the game's in-app purchase service (Purchaser), not a store: there is no store
// here, so every purchase is refused and nothing is ever granted.
using UnityEngine;

public class Purchaser
{
    public static Purchaser Instance = new Purchaser();

    public void BuyProductID(int index)
    {
        Debug.Log("[store] product " + index + ": not bought, no store here");
    }
}
