/*
 * Holds a serializable seat with its chip amount and win prize, all set through the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class PayslipSlot
{
    public PayslipSlot(string seat, int chip, int winPrize)
    {
        this.winPrize = winPrize;
        this.chip = chip;
        this.seat = seat;
    }

    public string seat;
    public int chip;
    public int winPrize;

}
