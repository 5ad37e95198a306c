/*
 * Empty MonoBehaviour for the commander sort window; it defines no behaviour.
 */
using UnityEngine;


public class CommanderSortWindowScript : MonoBehaviour
{
}
