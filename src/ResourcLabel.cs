/*
 * Shows one resource amount and refreshes it when resource updates are pushed. Start subscribes
 * the label with GameStartUpManager and, in coin or diamond mode, writes the current profile value
 * at once. UpdateResourcesLabel ignores updates for other resource types. In coin or diamond mode,
 * it also asks the matching manager to refresh.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class ResourcLabel : MonoBehaviour, IResourceListener {
	
	public ResourceType thisLabelType; //設定此UI顯示何種資源
	public MainFont mainText;
	public special mode;//特殊狀況 VS 單純資源顯示
	
	
	void Start () {
		GameStartUpManager.GetInstance().SubscribeResourceUpdate(this);
		if(mainText == null)
			Debug.Log("<color=red>MIiss Set Text In ResourcLabel!!! (" + transform.name + ")</color>");
		
		// In the none and MainFriendPtManager modes, Start sets no initial text.
		switch(mode){
		case special.MainCoinManger:
			mainText.SetText(string.Format("{0}", FormatUtils.FormatCoins((double)StaticHelper.GetUserProfile().getUserCoins())));
			break;
		case special.MainDiamondManager:
			mainText.SetText(string.Format("{0}", FormatUtils.FormatOneDecimal((double)StaticHelper.GetUserProfile().getUserDiamond())));
			break;
		}
	}
	
	public void UpdateResourcesLabel(ResourceType toUpdateType, ObscuredDouble updateCoins)
	{
		// Unity's overloaded equality makes this true after the component is destroyed, so updates
		// that reach a destroyed label are dropped.
		if(this == null)
			return;
		if(toUpdateType == thisLabelType){
			// Updates are formatted with FormatSkillPower, not the coin or one-decimal formats
			// that Start uses.
			mainText.SetText(FormatUtils.FormatSkillPower((double)updateCoins));
			if(mode == special.MainCoinManger){
				MainCoinManager.GetInstance().UpdatCoin();
			}else if(mode == special.MainDiamondManager){
				MainDiamondManager.GetInstance().UpdateDiamond();
			}
		}
	}
	
	//特殊顯示模式
	public enum special{
		none,
		MainCoinManger,
		MainDiamondManager,
		MainFriendPtManager,
	}
}
