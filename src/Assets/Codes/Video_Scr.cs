/*
 * Holds a coin count as a long and has no behaviour of its own.
 */
using UnityEngine;

public class Video_Scr : MonoBehaviour
{
    public long player_Coins;
}
