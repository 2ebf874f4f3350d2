/*
 * A serializable pair of ids set by the constructor. Each field defaults to -1.
 */
using System;

[Serializable]
public class PathNote
{
	public int fId = -1;
	public int lId = -1;

	public PathNote(int _fld, int _lId)
	{
		this.fId = _fld;
		this.lId = _lId;
	}
}
