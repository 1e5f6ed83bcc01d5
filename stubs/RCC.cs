// Stand-in for the Realistic Car Controller asset: the components the game hands around. The cars' physics is not
// rebuilt.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}

public class RCC_Camera : MonoBehaviour
{
}

public class RCC_MobileButtons : MonoBehaviour
{
	public RCC_CarControllerV3[] carControllers;
}
