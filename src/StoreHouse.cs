/*
 * Declares the StoreType enum, numbered upward from NULL at zero.
 */
using UnityEngine;

public class StoreHouse : MonoBehaviour
{
	public enum StoreType{
		NULL		=	0,
		FOOT,
		WOOD,
		IRON,
		CREATE_STORE,
		CREATE_IRON,
		CREATE_GOLD,
		FURNANCE_IRON,
		CRANE
	}
}
