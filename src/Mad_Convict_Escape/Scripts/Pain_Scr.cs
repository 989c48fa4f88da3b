/*
 * An empty behaviour that adds nothing to MonoBehaviour.
 */
using UnityEngine;

public class Pain_Scr : MonoBehaviour
{

}
