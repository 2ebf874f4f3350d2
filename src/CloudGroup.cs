/*
 * A serializable group of clouds with an id. The list is created on the first AddCloud, and
 * GetCount reports 0 while it is still null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CloudGroup
{
	public List<Cloud> clouds;
	public int groupID = -1;

	public CloudGroup()
	{

	}

	public void Init(int _groupID)
	{
		this.groupID = _groupID;
	}

	public void AddCloud(Cloud _cloud)
	{
		if (this.clouds == null)
		{
			this.clouds = new List<Cloud>();
		}
		this.clouds.Add(_cloud);
	}

	public int GetCount()
	{
		if (this.clouds != null)
		{
			return this.clouds.Count;
		}
		return 0;
	}
}
