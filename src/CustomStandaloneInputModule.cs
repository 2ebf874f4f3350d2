/*
 * Exposes StandaloneInputModule's cached pointer data by pointer id, where -1 is the left-mouse
 * id.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class CustomStandaloneInputModule : StandaloneInputModule
{
	public PointerEventData GetPointerData()
	{
		return m_PointerData[-1];
	}
	
	public PointerEventData GetPointerData2()
	{
		PointerEventData pointerEventData = null;
		
		// Unlike the indexer lookups, which throw for an unknown id, this creates and caches a
		// left-mouse entry.
		if (!m_PointerData.TryGetValue(kMouseLeftId, out pointerEventData))
		{
			pointerEventData = new PointerEventData(eventSystem)
			{
				pointerId = kMouseLeftId,
			};
			
			m_PointerData.Add(kMouseLeftId, pointerEventData);
		}
		
		return pointerEventData;
	}
	
	public PointerEventData GetPointerData(int _fingerId)
	{
		return m_PointerData[_fingerId];
	}
}
