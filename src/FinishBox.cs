/*
 * Builds the result panel shown after a battle or a land win. Each Setup variant destroys the
 * previous reward boxes and sets the title text. It then clones one reward row per type and amount
 * pair, parks the panel 1000 units above centre and activates it. ShowIn and ShowOut then slide it
 * in or out over 0.6 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class FinishBox : MonoBehaviour
{
	public RectTransform rectT;
	public Text Win_Con;
	public SpriteChooser bg;
	
	/// <summary>
	/// Template row. It is kept inactive between uses and switched on only while a clone is being
	/// made.
	/// </summary>
	public GameObject box_pf;
	public Transform parent;
	
	/// <summary>
	/// Clones currently on screen, destroyed by clear at the start of every Setup.
	/// </summary>
	private List<FinishBoxReward> box_list = new List<FinishBoxReward>();

    /// <summary>
    /// _amount must have at least as many entries as _type, since both are read at the same index.
    /// Empty arrays produce a title with no rows.
    /// </summary>
    public void Setup(bool isWin, Item.ItemType[] _type , int[] _amount)
    {
        clear();
        box_pf.SetActive(false);

		if(isWin)
		{
			Win_Con.text = GameText.getInstance().langMap[201008];
		}
		else
		{
			Win_Con.text = GameText.getInstance().langMap[201009];
		}
        
        for(int i = 0 ; i < _type.Length ; i++)
        {
            makeBox(_type[i], _amount[i]);
        }

        rectT.anchoredPosition3D = new Vector3(0f,1000f,0f);
        gameObject.SetActive(true);
    }
	/// <summary>
	/// Same as the overload above, but takes numeric item ids and converts each one through
	/// IdToType.
	/// </summary>
	public void Setup(bool isWin, int[] _type , int[] _amount)
    {
        clear();
        box_pf.SetActive(false);
		
		if(isWin)
		{
			Win_Con.text = GameText.getInstance().langMap[201008];
		}
		else
		{
			Win_Con.text = GameText.getInstance().langMap[201009];
		}
        
        for(int i = 0 ; i < _type.Length ; i++)
        {
            makeBox(IdToType(_type[i]), _amount[i]);
        }

        rectT.anchoredPosition3D = new Vector3(0f,1000f,0f);
        gameObject.SetActive(true);
    }
	/// <summary>
	/// Land-win variant: the title always uses text 201011 instead of the win or loss text.
	/// </summary>
	public void Setup_WinLand(Item.ItemType[] _type , int[] _amount)
    {
        clear();
        box_pf.SetActive(false);
		
        Win_Con.text = GameText.getInstance().langMap[201011];
        
        for(int i = 0 ; i < _type.Length ; i++)
        {
            makeBox(_type[i], _amount[i]);
        }

        rectT.anchoredPosition3D = new Vector3(0f,1000f,0f);
        gameObject.SetActive(true);
    }
	public void Setup_WinLand(int[] _type , int[] _amount)
    {
        clear();
        box_pf.SetActive(false);
		
        Win_Con.text = GameText.getInstance().langMap[201011];
        
        for(int i = 0 ; i < _type.Length ; i++)
        {
            makeBox(IdToType(_type[i]), _amount[i]);
        }

        rectT.anchoredPosition3D = new Vector3(0f,1000f,0f);
        gameObject.SetActive(true);
    }
	

    /// <summary>
    /// The template is activated before Instantiate so the clone starts active, then deactivated
    /// again so the template itself stays hidden.
    /// </summary>
    private void makeBox(Item.ItemType _type, int _amount)
    {
        box_pf.SetActive(true);
        GameObject gg = Object.Instantiate(box_pf) as GameObject;
        gg.transform.parent = parent;
        gg.GetComponent<FinishBoxReward>().Setup(_type , _amount);
        box_list.Add(gg.GetComponent<FinishBoxReward>());
        box_pf.SetActive(false);
    }

    public void ShowIn()
    {
        LeanTween.moveY(rectT, 0f, 0.6f).setFrom(1000f).setEase(LeanTweenType.easeOutCubic);
    }
    public void ShowOut()
    {
        LeanTween.moveY(rectT, 1000f, 0.6f).setFrom(0f).setEase(LeanTweenType.easeInCubic);
    }

    private void clear()
    {
        for(int i = 0 ; i < box_list.Count ; i++)
        {
            Destroy(box_list[i].gameObject);
        }
        box_list.Clear();
    }
	
    /// <summary>
    /// Ids 0 to 31 map one to one onto the numbered item types. Any other id, including negatives,
    /// falls back to _SPECIAL_ADVBOX_31.
    /// </summary>
    private Item.ItemType IdToType(int id)
    {
        if(id == 0)
        {
            return Item.ItemType._FOOD_MEAT_0;
        }
        else if(id == 1)
        {
            return Item.ItemType._FOOD_EGG_1;
        }
        else if (id == 2)
        {
            return Item.ItemType._FOOD_CARROT_2;
        }
        else if(id == 3)
        {
            return Item.ItemType._FOOD_APPLE_3;
        }
        else if(id == 4)
        {
            return Item.ItemType._FOOD_BANANA_4;
        }
        else if (id == 5)
        {
            return Item.ItemType._FOOD_GRAPE_5;
        }
        else if (id == 6)
        {
            return Item.ItemType._FOOD_RICE_6;
        }
        else if(id == 7)
        {
            return Item.ItemType._FOOD_MILK_7;
        }
        else if (id == 8)
        {
            return Item.ItemType._FOOD_WATER_8;
        }
        else if (id == 9)
        {
            return Item.ItemType._FOOD_HOTWATER_9;
        }
        else if (id == 10)
        {
            return Item.ItemType._FOOD_EGGPLANT_10;
        }
        else if (id == 11)
        {
            return Item.ItemType._FOOD_WHEAT_11;
        }
        else if (id == 12)
        {
            return Item.ItemType._OBJECT_GOLD_12;
        }
        else if(id == 13)
        {
            return Item.ItemType._OBJECT_GOLDBULLION_13;
        }
        else if(id == 14)
        {
            return Item.ItemType._OBJECT_IRON_14;
        }
        else if (id == 15)
        {
            return Item.ItemType._OBJECT_IRONBULLION_15;
        }
        else if (id == 16)
        {
            return Item.ItemType._OBJECT_WOODBULLION_16;
        }
        else if (id == 17)
        {
            return Item.ItemType._FOOD_TOMATOJUICE_17;
        }
        else if (id == 18)
        {
            return Item.ItemType._FOOD_CARROTJUICE_18;
        }
        else if (id == 19)
        {
            return Item.ItemType._FOOD_BANANAJUICE_19;
        }
        else if (id == 20)
        {
            return Item.ItemType._FOOD_GRAPEJUICE_20;
        }
        else if (id == 21)
        {
            return Item.ItemType._OBJECT_TOWEL_21;
        }
        else if (id == 22)
        {
            return Item.ItemType._FOOD_CAKE_22;
        }
        else if (id == 23)
        {
            return Item.ItemType._FOOD_ICECREAM_23;
        }
        else if (id == 24)
        {
            return Item.ItemType._OBJECT_PEARL_24;
        }
        else if (id == 25)
        {
            return Item.ItemType._ARMS_SWORD_25;
        }
        else if (id == 26)
        {
            return Item.ItemType._ARMS_SHIELD_26;
        }
        else if (id == 27)
        {
            return Item.ItemType._ARMS_ARMOR_27;
        }
        else if (id == 28)
        {
            return Item.ItemType._ARMS_ARROW_28;
        }
        else if(id == 29)
        {
            return Item.ItemType._FOOD_MUSHROOM_29;
        }
        else if(id == 30)
        {
            return Item.ItemType._FOOD_FRUITPUNCH_30;
        }
        else if(id == 31)
        {
            return Item.ItemType._SPECIAL_ADVBOX_31;
        }
        else
        {
            return Item.ItemType._SPECIAL_ADVBOX_31;
        }
    }
}
