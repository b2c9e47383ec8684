/*
 * Coin payout that Ruletka grants when the arrow stops on this sector.
 */
using UnityEngine;

public class RuletkaSector : MonoBehaviour
{
    public int coin;

}
