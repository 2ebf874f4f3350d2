/*
 * Holds fixed string fragments behind static accessors; InAppPurchase_An joins A1, A2, B3, A4 and
 * B5, in that order, into the key it passes when connecting to Google Play billing.
 */
using UnityEngine;

public class An_Key_keeper{
	
	public static string A1() {return "LICENSE_KEY_PART_A1";}
	public static string A2() {return "LICENSE_KEY_PART_A2";}
	public static string A3() {return "LICENSE_KEY_PART_A3";}
	public static string A4() {return "LICENSE_KEY_PART_A4";}
	public static string A5() {return "LICENSE_KEY_PART_A5";}
	
	public static string B1() {return "LICENSE_KEY_PART_B1";}
	public static string B2() {return "LICENSE_KEY_PART_B2";}
	public static string B3() {return "LICENSE_KEY_PART_B3";}
	public static string B4() {return "LICENSE_KEY_PART_B4";}
	public static string B5() {return "LICENSE_KEY_PART_B5";}
	
	
}
