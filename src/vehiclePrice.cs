/*
 * Holds a car's coin price, read by vehiclePurchasing when buying.
 */
using UnityEngine;

public class vehiclePrice : MonoBehaviour 
{
	public int price;
}
