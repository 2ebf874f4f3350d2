/*
 * Drives a shader float and tint on one SpriteRenderer or a set of them for press, release, lock
 * and hue states. Each method acts on targetSpriteArray when it has any element and otherwise on
 * targetSprite, so the array wins. The Init presets choose the shader property and the press and
 * rest values. OnPressConstruction and UnClickConstruction tween toward those values through
 * FadeImage, while Lock and UnLock set them at once.
 */
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
	public class SpritesPlusHighlightButton : MonoBehaviour
	{	
		public enum ColorStyle
		{
			Define	=	0,
			Gray	=	1
		}

		/// <summary>
		/// Material float that the tweens, Lock and UnLock write; each Init context-menu method
		/// resets it together with matching values.
		/// </summary>
		public string shaderValueName = "_Saturation";

		/// <summary>
		/// Rest value used on release and UnLock; pressValue is the target on press and Lock, and
		/// time is the tween length in seconds.
		/// </summary>
		public float defineValue = 0;
		public float pressValue = -1;
		public float time		=	0.12f;

		public SpriteRenderer	targetSprite;
		public SpriteRenderer[] targetSpriteArray;

		[ContextMenu("SearchALLSprite")]
		public void SearchALLSprite()
		{
			// Cleared first so an older array cannot take precedence over a single sprite found
			// now; with exactly one renderer only targetSprite is set.
			targetSpriteArray = new SpriteRenderer[0];

			// Passing true includes inactive children.
			var sprites = GetComponentsInChildren<SpriteRenderer>(true);

			if (sprites.Length == 1)
			{
				targetSprite = sprites[0];
			}
			else
				if (sprites.Length > 1)
			{
				targetSpriteArray = sprites;
			}
			else
			{
				Debug.Log("No SpriteRenderer!!!");
			}
		}

		public void SetHue(int _index = 0)
		{	
			Color color = Color.white;

			if (_index != -1)
			{
				// Indexes wrap every seven, so 9 gives 2 and green; a negative index other than
				// -1, such as -3, leaves a negative remainder and falls to red, while -1 keeps
				// white.
				switch (_index % 7)
				{
					case 0:
						color = Color.red;
						break;
					
					case 1:
						color = Color.blue;
						break;
					
					case 2:
						color = Color.green;
						break;
					
					case 3:
						color = Color.gray;
						break;
					
					case 4:
						color = Color.magenta;
						break;
					
					case 5:
						color = Color.cyan;
						break;
					
					case 6:
						color = Color.yellow;
						break;
					
					default:
						color = Color.red;
						break;
				}
			}

			SetHueValue(color);
		}

		public void SetHueValue(Color _color)
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
					// Saturation is set to zero here whatever shaderValueName holds, then the tint
					// goes into the material's _Color.
					targetSpriteArray[i].material.SetFloat("_Saturation", 0);
					targetSpriteArray[i].material.SetColor("_Color", _color);
				}
			}
			else
				if (targetSprite != null)
				{
					targetSprite.material.SetFloat("_Saturation", 0);
					targetSprite.material.SetColor("_Color", _color);
				}
		}

		[ContextMenu("InitTypeWithSaturation")]
		public void InitTypeWithSaturation()
		{
			shaderValueName = "_Saturation";
			defineValue		=	0;
			pressValue		=	-1f;
			time			=	0.12f;
		}

		[ContextMenu("InitTypeWithLightness")]
		public void InitTypeWithLightness()
		{
			shaderValueName = "_Lightness";
			defineValue		=	0;
			pressValue		=	0.2f;
			time			=	0.12f;
		}

		[ContextMenu("InitTypeWithHue")]
		public void InitTypeWithHue()
		{
			shaderValueName = "_Hue";
			defineValue		=	0;
			pressValue		=	0.2f;
			time			=	0.12f;
		}

		[ContextMenu("OnPressConstruction")]
		public void OnPressConstruction()
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
					// Tweens from the material's current value to pressValue over time seconds,
					// with FadeImage writing each step.
					LeanTween.value(targetSpriteArray[i].gameObject, FadeImage, targetSpriteArray[i].material.GetFloat (shaderValueName), pressValue, time);
				}
			}
			else
				if (targetSprite != null)
				{
					LeanTween.value(targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat (shaderValueName), pressValue, time);
				}
		}

		[ContextMenu("UnClickConstruction")]
		public void UnClickConstruction()
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
					// Same tween as a press, but heading back to defineValue.
					LeanTween.value(targetSpriteArray[i].gameObject, FadeImage, targetSpriteArray[i].material.GetFloat (shaderValueName), defineValue, time);
				}
			}
			else
				if (targetSprite != null)
				{
					LeanTween.value(targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat (shaderValueName), defineValue, time);
				}
		}

		/// <summary>
		/// Callback for the press and release tweens; it writes the value to every sprite in the
		/// array, or else to the single sprite.
		/// </summary>
		void FadeImage(float fadeValue)
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
					targetSpriteArray[i].material.SetFloat(shaderValueName, fadeValue);
				}
			}
			else
			{
				targetSprite.material.SetFloat(shaderValueName, fadeValue);
			}
		}

		public void Lock(ColorStyle _style = ColorStyle.Gray)
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
					switch (_style)
					{
						case ColorStyle.Gray:
							// Gray darkens the tint to a quarter and keeps alpha; Define sets the
							// shader value straight to pressValue with no tween.
							targetSpriteArray[i].color = new Color (0.25f, 0.25f, 0.25f, targetSpriteArray[i].color.a);
							break;
						
						case ColorStyle.Define:
							targetSpriteArray[i].material.SetFloat(shaderValueName, pressValue);
							break;
					}
				}
			}
			else
				if (targetSprite != null)
				{
					switch (_style)
					{
						case ColorStyle.Gray:
							targetSprite.color = new Color (0.25f, 0.25f, 0.25f, targetSprite.color.a);
							break;
						
						case ColorStyle.Define:
							targetSprite.material.SetFloat(shaderValueName, pressValue);
							break;
					}
				}
		}

		public void UnLock(ColorStyle _style = ColorStyle.Gray)
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
					switch (_style)
					{
						case ColorStyle.Gray:
							// A white tint with alpha kept undoes the Gray lock.
							targetSpriteArray[i].color = new Color (1f, 1f, 1f, targetSpriteArray[i].color.a);
							break;
						
						case ColorStyle.Define:
							targetSpriteArray[i].material.SetFloat(shaderValueName, defineValue);
							break;
					}
				}
			}
			else
				if (targetSprite != null)
				{
					switch (_style)
					{
						case ColorStyle.Gray:
							targetSprite.color = new Color (1f, 1f, 1f, targetSprite.color.a);
							break;
						
						case ColorStyle.Define:
							targetSprite.material.SetFloat(shaderValueName, defineValue);
							break;
					}
				}
		}
		
		
		/// <summary>
		/// Holds the running enumerator so StopIEnumLock can stop it; it is set to null on stop, so
		/// repeated stops do nothing.
		/// </summary>
		IEnumerator		ienumLock;

		public void StopIEnumLock()
		{
			if (ienumLock != null)
			{
				StopCoroutine(ienumLock);

				ienumLock = null;
			}
		}

		public void StartIEnumLock()
		{
			ienumLock = IEnumLock();
			
			StartCoroutine(ienumLock);
		}
		
		IEnumerator IEnumLock()
		{
			if (targetSpriteArray.Length > 0)
			{
				for (int i = 0; i < targetSpriteArray.Length; i++)
				{
				}
			}
			else
				if (targetSprite != null)
				{
					
				}
			
			yield return new WaitForSeconds(0.03f);
		}
	}
}
