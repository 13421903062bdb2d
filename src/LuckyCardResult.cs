/*
 * Holds a card's identifier, which LCardDeal matches by prefix.
 */
using UnityEngine;

public class LuckyCardResult : MonoBehaviour
{
    public string CardNo;

}
