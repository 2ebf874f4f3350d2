/// <summary>
/// The store packs. Each name is the product's SKU in the store; the number is how much the pack
/// gives. "none" is the name InAppPurchaseManager refuses to send to a store.
/// </summary>
public enum PurchaseItem {
	diamond_40,
	diamond_75,
	diamond_190,
	diamond_348,
	diamond_832,
	diamond_1806,
	diamond_3660,

	coin_80000,
	coin_280000,
	coin_1000000,
	coin_1800000,
	coin_4000000,
	coin_8000000,

	none
}
