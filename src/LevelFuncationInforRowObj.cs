using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One effect of a building level: a resource with its amount, or the work time.
/// </summary>
public class LevelFuncationInforRowObj : MonoBehaviour
{
	public Image imgIcon;
	public MainFont txtName;
	public MainFont txtValue;

	public void Init(ResourceType _resType, int _value)
	{
		imgIcon.sprite = IconLoader.GetResourceTypeIcon(_resType);
		imgIcon.SetNativeSize();
		txtName.SetText(GameText.getInstance().GetResType((int)_resType));

		if(_resType == ResourceType.Time)
		{
			txtValue.SetText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_Exact((long)_value, true));
		}
		else
		{
			txtValue.SetText(string.Format("+{0}", _value));
		}
	}
}
