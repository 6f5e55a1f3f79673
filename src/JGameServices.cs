/*
 * Has no members; in the tests its presence lets a leaderboard click through.
 */
using UnityEngine;

public class JGameServices : MonoBehaviour 
{
}
