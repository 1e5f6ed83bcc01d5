/*
 * Holds one static flag, shared by every instance and by scene code.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour
{
	public static bool soomlaInit;
}
