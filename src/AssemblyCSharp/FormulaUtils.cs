/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using UnityEngine;
using DataObject;
using System.Security;
using System.Security.Cryptography;

namespace AssemblyCSharp
{
	public class FormulaUtils
	{
		public FormulaUtils ()
		{
		}
	}
}
