using UnityEngine;

public class InHouseBoxObj : MonoBehaviour
{
    public RectTransform tranSelf;

    public RectTransform tranChild;

    /// <summary>
    /// Transform for actor. 
    /// </summary>
    public RectTransform tranActorPoint;

    /// <summary>
    /// Transform for House
    /// </summary>
    public RectTransform tranHousePoint;

    /// <summary>
    /// Transform for Require Item
    /// </summary>
    public RectTransform tranRequirePoint;

    /// <summary>
    /// Transform for Reward Item
    /// </summary>
    public RectTransform tranRewardPoint;

	// Use this for initialization
	void Start ()
    {
        // The child is scaled up by about 1.49 on X and Y each time the object starts; Z stays 1.
        tranChild.localScale = new Vector3(1.4942529f, 1.492891f, 1f);
	}

    #region GETTER

    public RectTransform GetActorPoint()
    {
        return tranActorPoint;
    }

    public RectTransform GetHousePoint()
    {
        return tranHousePoint;
    }

    public RectTransform GetRequirePoint()
    {
        return tranRequirePoint;
    }

    public RectTransform GetRewardPoint()
    {
        return tranRewardPoint;
    }

    #endregion
}
