/*
 * Serializable record of a coin count, a chosen character name and twenty-three bought flags
 * numbered 1 to 23.
 */
using System;

[Serializable]
class Tutorial_Manager
{
    public long plyCoins;
    public string chosenCharacter;

    /// <summary>
    /// Each flag is false until set. The numbers carry no link to character names within this
    /// class.
    /// </summary>
    public bool boughtPly_1;
    public bool boughtPly_2;
    public bool boughtPly_3;
    public bool boughtPly_4;
    public bool boughtPly_5;
    public bool boughtPly_6;
    public bool boughtPly_7;
    public bool boughtPly_8;
    public bool boughtPly_9;
    public bool boughtPly_10;
    public bool boughtPly_11;
    public bool boughtPly_12;
    public bool boughtPly_13;
    public bool boughtPly_14;
    public bool boughtPly_15;
    public bool boughtPly_16;
    public bool boughtPly_17;
    public bool boughtPly_18;
    public bool boughtPly_19;
    public bool boughtPly_20;
    public bool boughtPly_21;
    public bool boughtPly_22;
    public bool boughtPly_23;

}
