/*
 * Declares a MonoBehaviour whose only content is the ItemType enum of food, object, weapon and
 * special item kinds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
    /// <summary>
    /// Members use default numbering from 0, so each name ends with its own value; inserting or
    /// reordering members would shift every later value.
    /// </summary>
    public enum ItemType {
        _FOOD_MEAT_0,
        _FOOD_EGG_1,
        _FOOD_CARROT_2,
        _FOOD_APPLE_3,
        _FOOD_BANANA_4,
        _FOOD_GRAPE_5,
        _FOOD_RICE_6,
        _FOOD_MILK_7,
        _FOOD_WATER_8,
        _FOOD_HOTWATER_9,
        _FOOD_EGGPLANT_10,
        _FOOD_WHEAT_11,
        _OBJECT_GOLD_12,
        _OBJECT_GOLDBULLION_13,
        _OBJECT_IRON_14,
        _OBJECT_IRONBULLION_15,
        _OBJECT_WOODBULLION_16,
        _FOOD_TOMATOJUICE_17,
        _FOOD_CARROTJUICE_18,
        _FOOD_BANANAJUICE_19,
        _FOOD_GRAPEJUICE_20,
        _OBJECT_TOWEL_21,
        _FOOD_CAKE_22,
        _FOOD_ICECREAM_23,
        _OBJECT_PEARL_24,
        _ARMS_SWORD_25,
        _ARMS_SHIELD_26,
        _ARMS_ARMOR_27,
        _ARMS_ARROW_28,
        _FOOD_MUSHROOM_29,
        _FOOD_FRUITPUNCH_30,
        _SPECIAL_ADVBOX_31
    }
}
